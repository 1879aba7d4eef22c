// Stand-in for the outside toolbar library: each toolbar shows as a WinForms ToolStrip.
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Обработчик нажатия инструмента.
    /// </summary>
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    /// <summary>
    /// Менеджер панелей инструментов.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly ToolbarsCollection _mToolbars;
        private readonly ToolsCollection _mTools;
        private readonly ForceSettings _mMenuSettings = new ForceSettings();
        private readonly ForceSettings _mToolbarSettings = new ForceSettings();

        public UltraToolbarsManager()
        {
            _mToolbars = new ToolbarsCollection(this);
            _mTools = new ToolsCollection(delegate(ToolBase tool) { tool.Manager = this; });
        }

        /// <summary>
        /// Нажатие инструмента на панели или в контекстном меню.
        /// </summary>
        public event ToolClickEventHandler ToolClick;

        public Control DockWithinContainer { get; set; }

        public ToolbarsCollection Toolbars { get { return _mToolbars; } }

        /// <summary>
        /// Все инструменты менеджера.
        /// </summary>
        public ToolsCollection Tools { get { return _mTools; } }

        public ForceSettings MenuSettings { get { return _mMenuSettings; } }

        public ForceSettings ToolbarSettings { get { return _mToolbarSettings; } }

        /// <summary>
        /// Показывает инструменты панели контекстным меню элемента.
        /// </summary>
        public void SetContextMenu(Control control, UltraToolbar toolbar)
        {
            var menu = new ContextMenuStrip();
            foreach (ToolBase tool in toolbar.Tools)
                menu.Items.Add(tool.CreateItem(true));
            control.ContextMenuStrip = menu;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void Show(UltraToolbar toolbar)
        {
            DockWithinContainer.Controls.Add(toolbar.Strip);
        }

        internal void OnToolClick(ToolBase tool)
        {
            if (ToolClick != null)
                ToolClick(this, new ToolClickEventArgs(tool));
        }
    }

    /// <summary>
    /// Настройки, которые здесь ничего не меняют.
    /// </summary>
    public class ForceSettings
    {
        public bool ForceSerialization { get; set; }
    }

    /// <summary>
    /// Панели инструментов менеджера.
    /// </summary>
    public class ToolbarsCollection : Collection<UltraToolbar>
    {
        private readonly UltraToolbarsManager _mManager;

        internal ToolbarsCollection(UltraToolbarsManager manager)
        {
            _mManager = manager;
        }

        protected override void InsertItem(int index, UltraToolbar item)
        {
            base.InsertItem(index, item);
            _mManager.Show(item);
        }
    }

    /// <summary>
    /// Панель инструментов.
    /// </summary>
    public class UltraToolbar
    {
        internal readonly ToolStrip Strip = new ToolStrip();
        private readonly ToolsCollection _mTools;

        public UltraToolbar()
        {
            _mTools = new ToolsCollection(delegate(ToolBase tool) { Strip.Items.Add(tool.CreateItem(false)); });
        }

        public ToolsCollection Tools { get { return _mTools; } }
    }

    /// <summary>
    /// Инструменты панели или менеджера.
    /// </summary>
    public class ToolsCollection : Collection<ToolBase>
    {
        private readonly Action<ToolBase> _mAdded;

        internal ToolsCollection(Action<ToolBase> added)
        {
            _mAdded = added;
        }

        protected override void InsertItem(int index, ToolBase item)
        {
            base.InsertItem(index, item);
            _mAdded(item);
        }
    }

    /// <summary>
    /// Аргументы нажатия инструмента.
    /// </summary>
    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }
}
