namespace Allabex.Revizor.DomainObjects.AutoCalc
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Результат автопланирования.
    /// </summary>
    public class APResult
    {
        public APOrgs Orgs = new APOrgs();
    }

    /// <summary>
    /// Организации результата автопланирования.
    /// </summary>
    public class APOrgs : List<APOrg>
    {
    }

    /// <summary>
    /// Организация, запланированная к проверке.
    /// </summary>
    public class APOrg
    {
        public int ID;
        public string Name;

        /// <summary>
        /// План, к которому относится организация.
        /// </summary>
        public int PlanID;
        public int Status;
        public DateTime StartDate;
        public DateTime EndDate;
        public List<APParticipant> Participants = new List<APParticipant>();
    }

    /// <summary>
    /// Участник проверки.
    /// </summary>
    public class APParticipant
    {
        public int ID;
        public string Name;
    }
}
