// Stand-in for the outside toolbar library: a tool and the properties all its appearances share.
namespace Infragistics.Win.UltraWinToolbars
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Инструмент; с заголовком "-" показывается разделителем.
    /// </summary>
    public abstract class ToolBase
    {
        private readonly SharedProps _mSharedProps = new SharedProps();

        protected ToolBase(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }

        public SharedProps SharedProps { get { return _mSharedProps; } }

        internal UltraToolbarsManager Manager { get; set; }

        internal ToolStripItem CreateItem(bool menu)
        {
            ToolStripItem item;
            if (_mSharedProps.Caption == "-")
                item = new ToolStripSeparator();
            else if (menu)
                item = new ToolStripMenuItem();
            else
                item = new ToolStripButton();
            item.Tag = this;
            item.Click += delegate { Manager.OnToolClick(this); };
            _mSharedProps.Add(item);
            return item;
        }
    }

    /// <summary>
    /// Кнопка.
    /// </summary>
    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key)
        {
        }
    }

    /// <summary>
    /// Свойства, общие для всех отображений инструмента.
    /// </summary>
    public class SharedProps
    {
        private readonly List<ToolStripItem> _mItems = new List<ToolStripItem>();
        private string _mCaption;
        private bool _mVisible = true;

        public string Caption
        {
            get { return _mCaption; }
            set { _mCaption = value; Update(); }
        }

        public bool Visible
        {
            get { return _mVisible; }
            set { _mVisible = value; Update(); }
        }

        internal void Add(ToolStripItem item)
        {
            _mItems.Add(item);
            Update();
        }

        private void Update()
        {
            foreach (var item in _mItems)
            {
                item.Text = _mCaption;
                item.Visible = _mVisible;
            }
        }
    }
}
