// Stand-in for the CAD host's palettes (Autodesk.AutoCAD.Windows) and ribbon (Autodesk.AutoCAD.Ribbon,
// Autodesk.Windows): only what the plug-in calls. A palette set is a plain WinForms window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
    [Flags]
    public enum DockSides { None = 0, Left = 0x1000, Right = 0x2000, Top = 0x4000, Bottom = 0x8000 }

    [Flags]
    public enum PaletteSetStyles { NameEditable = 0x1, ShowPropertiesMenu = 0x2, ShowAutoHideButton = 0x4, ShowCloseButton = 0x8 }

    /// <summary>Shows its controls in a window of its own, one tab page per control.</summary>
    public class PaletteSet
    {
        private readonly Form _window;
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public PaletteSet(string name, Guid toolId)
        {
            Name = name;
            _window = new Form { Text = name, ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.SizableToolWindow };
            _window.Controls.Add(_tabs);
            _window.FormClosing += (s, e) =>
            {
                if (e.CloseReason != CloseReason.UserClosing) return;
                e.Cancel = true;
                _window.Hide();
            };
        }

        public string Name { get; }
        public bool AutoRollUp { get; set; }
        public DockSides DockEnabled { get; set; }
        public DockSides DockSide { get; set; }
        public PaletteSetStyles Style { get; set; }

        public Size Size
        {
            get => _window.Size;
            set => _window.Size = value;
        }

        public Size MinimumSize
        {
            get => _window.MinimumSize;
            set => _window.MinimumSize = value;
        }

        public bool Visible
        {
            get => _window.Visible;
            set => _window.Visible = value;
        }

        public void AddVisual(string name, Control control)
        {
            var page = new TabPage(name);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            _tabs.TabPages.Add(page);
        }
    }
}

namespace Autodesk.AutoCAD.Windows.Data
{
    internal static class NamespacePlaceholder { }
}

namespace Autodesk.Windows
{
    public class RibbonItem { }

    public class RibbonButton : RibbonItem { }

    public class RibbonRowPanel : RibbonItem { }

    public class RibbonPanel { }

    public class RibbonTab
    {
        public string Name { get; set; }
        public Collection<RibbonPanel> Panels { get; } = new Collection<RibbonPanel>();
    }

    public class RibbonControl
    {
        public Collection<RibbonTab> Tabs { get; } = new Collection<RibbonTab>();
    }

    public class RibbonItemEventArgs : EventArgs { }

    /// <summary>The host's ribbon: there is none here, so ItemInitialized is never raised.</summary>
    public static class ComponentManager
    {
        public static event EventHandler<RibbonItemEventArgs> ItemInitialized { add { } remove { } }
    }
}

namespace Autodesk.AutoCAD.Ribbon
{
    public class RibbonPaletteSet
    {
        public Autodesk.Windows.RibbonControl RibbonControl { get; } = new Autodesk.Windows.RibbonControl();
    }

    /// <summary>No ribbon is shown, so there is no ribbon palette set.</summary>
    public static class RibbonServices
    {
        public static RibbonPaletteSet RibbonPaletteSet => null;
    }
}
