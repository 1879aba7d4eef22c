/*
 * Builds a sample plan-list controller with a fixed period and a result of four organisations
 * split over two plans, then shows it in the auto-view dialog. `CreateController` fills the data.
 * `Org` creates each organisation with an end date derived from its start. `Main` passes the
 * controller and `PlanId` to `FormDialogAutoView`.
 */
namespace AutoView
{
    using System;
    using System.Windows.Forms;
    using Allabex.Revizor.DomainControllers;
    using Allabex.Revizor.DomainObjects.AutoCalc;
    using AutoCalc.Win;

    /// <summary>
    /// Пример: просмотр результата автопланирования.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// План, мероприятия которого показываются текущими.
        /// </summary>
        public const int PlanId = 1;

        /// <summary>
        /// Контроллер с периодом плана и результатом автопланирования по двум планам.
        /// </summary>
        public static PlanListController CreateController()
        {
            // These participant objects are reused by reference, so `ivanov` is the same instance
            // in orgs 1 and 2, and `sidorov` in orgs 3 and 4.
            var ivanov = new APParticipant { ID = 1, Name = "Иванов И. И." };
            var petrov = new APParticipant { ID = 2, Name = "Петров П. П." };
            var sidorov = new APParticipant { ID = 3, Name = "Сидоров С. С." };
            var nobody = new APParticipant { ID = 0, Name = "Не назначен" };
            // `APR` is created here because the next statement adds to `APR.Orgs` directly.
            var controller = new PlanListController { DT1 = new DateTime(2026, 3, 9), DT2 = new DateTime(2026, 4, 30), APR = new APResult() };
            // Orgs 1 and 2 carry `PlanId`, while orgs 3 and 4 carry plan 2, so the result covers
            // two plans.
            controller.APR.Orgs.AddRange(new[]
                {
                    Org(1, "ООО \"Ромашка\"", PlanId, 0, new DateTime(2026, 3, 2), 10, ivanov, petrov),
                    Org(2, "АО \"Василёк\"", PlanId, 1, new DateTime(2026, 3, 10), 14, ivanov),
                    Org(3, "ЗАО \"Лютик\"", 2, 2, new DateTime(2026, 4, 1), 7, petrov, sidorov),
                    Org(4, "ООО \"Колокольчик\"", 2, 0, new DateTime(2026, 4, 20), 21, sidorov, nobody),
                });
            return controller;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormDialogAutoView(CreateController(), PlanId));
        }

        private static APOrg Org(int id, string name, int plan, int status, DateTime start, int days, params APParticipant[] participants)
        {
            // The end date is the start shifted by `days`; for org 1 it is ten days after its
            // start.
            var org = new APOrg { ID = id, Name = name, PlanID = plan, Status = status, StartDate = start, EndDate = start.AddDays(days) };
            // The `params` array is appended as given; a call with no participants leaves the list
            // as the constructor made it.
            org.Participants.AddRange(participants);
            return org;
        }
    }
}
