/*
 * Holds an account's identity, login, password, territory, LPU link, active flag and role;
 * ToString renders it as Login followed by FIO in parentheses.
 */
using System;

namespace MedStaff.Domain
{
    [Serializable]
    public class User
    {
        public Guid ID { get; set; }
        public String FIO { get; set; }
        public String Post { get; set; }
        public Dictionaries.Territory Terr { get; set; }
        public LPU UZ { get; set; }
        public String Password { get; set; }
        public String Login { get; set; }
        public Boolean Activ { get; set; }
        public Role Role { get; set; }

        public override string ToString()
        {
            return this.Login + " (" + this.FIO + ")";
        }
    }
}
