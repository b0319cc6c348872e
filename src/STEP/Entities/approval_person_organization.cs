/*
 * Binds a person-or-organization select value to an approval, qualified by an approval_role
 * object.
 */
namespace STEP.Entities
{
    public class approval_person_organization 
    {
        public Types.person_organization_select___SELECT person_organization { get;set; }
        public approval authorized_approval { get;set; }
        public approval_role role { get;set; }
    }
}
