/*
 * Holds a postal and contact record as twelve separate string properties, with no validation or
 * behaviour; every property reads null until a caller assigns it, and any subset may be left
 * unset.
 */
namespace STEP.Entities
{
    public class address 
    {
        public string internal_location { get;set; }
        public string street_number { get;set; }
        public string street { get;set; }
        public string postal_box { get;set; }
        public string town { get;set; }
        public string region { get;set; }
        public string postal_code { get;set; }
        public string country { get;set; }
        public string facsimile_number { get;set; }
        public string telephone_number { get;set; }
        public string electronic_mail_address { get;set; }
        public string telex_number { get;set; }
    }
}
