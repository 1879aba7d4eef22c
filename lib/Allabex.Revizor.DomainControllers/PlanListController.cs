/*
 * Turns the orgs of an autoplanning result into a Gantt model: each org becomes an activity, each
 * distinct participant a resource, and each org–participant pair a reservation.
 */
namespace Allabex.Revizor.DomainControllers
{
    using System;
    using System.Collections.Generic;
    using Allabex.Revizor.DomainObjects.AutoCalc;
    using DAG.Views.Gantt.Data;

    /// <summary>
    /// Контроллер списка планов.
    /// </summary>
    public class PlanListController : RevizorDataController
    {
        /// <summary>
        /// Результат автопланирования.
        /// </summary>
        public APResult APR;

        /// <summary>
        /// Начало периода плана.
        /// </summary>
        public DateTime DT1;

        /// <summary>
        /// Конец периода плана.
        /// </summary>
        public DateTime DT2;

        /// <summary>
        /// Модель диаграммы Ганта по организациям результата автопланирования.
        /// </summary>
        /// <param name="splan">План, мероприятия которого отмечаются текущими.</param>
        public GanttModel GetModelFromAPOrgs(APOrgs aporgs, int splan)
        {
            var model = new GanttModel();
            // The values added below are positional, so these three columns must stay in this
            // order after the model's own columns.
            model.Activities.Columns.Add("IsCurrent", typeof(bool));
            model.Activities.Columns.Add("REVIZSTATUS", typeof(int));
            model.Activities.Columns.Add("Reservations", typeof(string));
            foreach (APOrg org in aporgs)
            {
                var names = new List<string>();
                foreach (APParticipant p in org.Participants)
                {
                    // Find searches by the table's primary key, so a participant of several orgs
                    // gets one resource row.
                    if (model.Resources.Rows.Find(p.ID) == null)
                        model.Resources.Rows.Add(p.ID, p.Name);
                    model.Reservations.Rows.Add(org.ID, p.ID);
                    names.Add(p.Name);
                }
                // Duration is end minus start, so 1 to 5 March gives 4 days. An org with no
                // participants gets an empty string as its last value.
                model.Activities.Rows.Add(org.ID, org.Name, org.StartDate, org.EndDate, org.EndDate - org.StartDate,
                                          org.PlanID == splan, org.Status, string.Join(", ", names.ToArray()));
            }
            return model;
        }
    }
}
