/*
 * Hosts a template-check control that fills the window, next to a read-only text box on the right.
 * A menu starts conversion of the open workbook to a script, or stops it. `TemplateConvertedEvent`
 * delivers the resulting script to `ShowScript`, which shows it in the box. `Main` can open a
 * workbook named by the first command-line argument before the message loop starts.
 */
namespace TemplateCheckExample
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Allabex.TemplateCheck;

    /// <summary>
    /// Окно хоста с контролом проверки шаблона.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Контрол проверки шаблона.
        /// </summary>
        public readonly TemplateTest Template = new TemplateTest { Dock = DockStyle.Fill };

        /// <summary>
        /// Последний полученный скрипт.
        /// </summary>
        public readonly TextBox Script = new TextBox { Dock = DockStyle.Right, Width = 300, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

        public MainForm()
        {
            var menu = new MenuStrip();
            // Only the bare file name is passed; for example, `reports\form.xlsx` becomes `form`.
            menu.Items.Add("Преобразовать в скрипт", null, delegate { Template.ConvertToScriptFromBook(Path.GetFileNameWithoutExtension(Template.FileName)); });
            // After the converter is stopped, `Refresh` repaints the control.
            menu.Items.Add("Прервать", null, delegate { Template.BreakTemlateConverting(); Template.Refresh(); });
            Template.TemplateConvertedEvent += ShowScript;
            // Docking is laid out from the last control in the collection to the first. The menu
            // therefore takes the top, the script box the right edge, and the template fills the
            // rest.
            Controls.AddRange(new Control[] { Template, Script, menu });
            MainMenuStrip = menu;
            Text = "Проверка шаблона";
            Size = new Size(1200, 700);
        }

        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var form = new MainForm();
            // Without arguments the form starts with no workbook open.
            if (args.Length > 0)
                form.Template.OpenWorkbookFromFile(args[0]);
            Application.Run(form);
        }

        private bool ShowScript(string script)
        {
            // An empty script is shown as an error notice instead of a blank box.
            Script.Text = script == "" ? "Шаблон содержит ошибки" : script;
            return true;
        }
    }
}
