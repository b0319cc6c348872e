/*
 * Assigns a person_and_organization, under a role, to a list of person_organization_item select
 * values; the list starts null.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class cc_design_person_and_organization_assignment 
    {
        public person_and_organization assigned_person_and_organization { get;set; }
        public person_and_organization_role role { get;set; }
        public List<Types.person_organization_item___SELECT> items { get;set; }
    }
}
