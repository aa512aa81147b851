// Stand-in for Infragistics WinForms (Infragistics.Win, Infragistics.Shared): appearances, the UI element
// tree, draw filters and text editors, at compile level. Appearances are plain property bags.
using System;
using System.Drawing;

namespace Infragistics.Shared
{
    public abstract class SubObjectBase
    {
        public object Tag { get; set; }
    }
}

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public enum UIElementBorderStyle { Default, None, Solid, Inset, Raised, Dotted, Dashed, RaisedSoft, InsetSoft, Rounded1, Rounded4, TwoColor, WindowsVista }

    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }

    public enum VAlign { Default, Top, Middle, Bottom }

    public enum HAlign { Default, Left, Center, Right }

    public enum ImageBackgroundStyle { Default, Centered, Stretched, Tiled }

    public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical }

    [Flags]
    public enum DrawPhase
    {
        None = 0,
        BeforeDrawElement = 1,
        BeforeDrawBackColor = 2,
        AfterDrawBackColor = 4,
        BeforeDrawImageBackground = 8,
        BeforeDrawBorders = 16,
        AfterDrawBorders = 32,
        BeforeDrawForeground = 64,
        BeforeDrawImage = 128,
        BeforeDrawChildElements = 256,
        AfterDrawElement = 512,
        BeforeDrawFocus = 1024,
        AfterDrawFocus = 2048
    }

    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }

        public DefaultableBoolean Italic { get; set; }

        public DefaultableBoolean Underline { get; set; }

        public string BoldAsString
        {
            get { return Bold.ToString(); }
            set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
        }

        public string Name { get; set; }

        public float SizeInPoints { get; set; }
    }

    public class AppearanceBase
    {
        private readonly FontData _fontData = new FontData();

        public Color BackColor { get; set; }

        public Color BackColor2 { get; set; }

        public GradientStyle BackGradientStyle { get; set; }

        public Color ForeColor { get; set; }

        public Color BorderColor { get; set; }

        public Alpha ForegroundAlpha { get; set; }

        public Alpha BackColorAlpha { get; set; }

        public Alpha ThemedElementAlpha { get; set; }

        public int AlphaLevel { get; set; }

        public FontData FontData { get { return _fontData; } }

        public TextTrimming TextTrimming { get; set; }

        public HAlign TextHAlign { get; set; }

        public VAlign TextVAlign { get; set; }

        public string TextVAlignAsString
        {
            get { return TextVAlign.ToString(); }
            set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); }
        }

        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
        }

        public Image Image { get; set; }

        public object ImageBackground { get; set; }

        public ImageBackgroundStyle ImageBackgroundStyle { get; set; }

        public Cursor Cursor { get; set; }
    }

    public class Cursor
    {
    }

    public class Appearance : AppearanceBase
    {
        public Appearance()
        {
        }

        public Appearance(string key)
        {
            Key = key;
        }

        public string Key { get; set; }

        public void Reset()
        {
            BackColor = Color.Empty;
            ForeColor = Color.Empty;
            ForegroundAlpha = Alpha.Default;
        }
    }

    public class AppearanceData
    {
        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public VAlign TextVAlign { get; set; }

        public HAlign TextHAlign { get; set; }
    }

    public class UIElement
    {
        public UIElement Parent { get; set; }

        public Rectangle Rect { get; set; }

        public object Context { get; set; }

        public object GetContext(Type type)
        {
            for (var element = this; element != null; element = element.Parent)
            {
                if (element.Context != null && type.IsInstanceOfType(element.Context))
                {
                    return element.Context;
                }
            }

            return null;
        }

        public UIElement GetAncestor(Type type)
        {
            for (var element = Parent; element != null; element = element.Parent)
            {
                if (type.IsInstanceOfType(element))
                {
                    return element;
                }
            }

            return null;
        }
    }

    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element)
        {
            Element = element;
        }

        public UIElement Element { get; private set; }
    }

    public struct UIElementDrawParams
    {
        private AppearanceData _appearanceData;

        public UIElement Element { get; set; }

        public Graphics Graphics { get; set; }

        public AppearanceData AppearanceData
        {
            get { return _appearanceData ?? (_appearanceData = new AppearanceData()); }
        }
    }

    public interface IUIElementDrawFilter
    {
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);

        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
    }

    public class EmbeddableUIElementBase : UIElement
    {
    }

    public class EditorWithTextDisplayTextUIElement : UIElement
    {
    }

    public abstract class EmbeddableEditorOwnerBase
    {
    }

}

namespace Infragistics.Win.UltraWinEditors
{
    public class DefaultEditorOwnerSettings
    {
        public string Format { get; set; }

        public IFormatProvider FormatProvider { get; set; }
    }

    public class DefaultEditorOwner : EmbeddableEditorOwnerBase
    {
        public DefaultEditorOwner()
            : this(new DefaultEditorOwnerSettings())
        {
        }

        public DefaultEditorOwner(DefaultEditorOwnerSettings settings)
        {
            Settings = settings;
        }

        public DefaultEditorOwnerSettings Settings { get; private set; }
    }

}

namespace Infragistics.Win
{
    using Infragistics.Win.UltraWinEditors;

    public abstract class EmbeddableEditorBase
    {
        protected EmbeddableEditorBase(EmbeddableEditorOwnerBase defaultOwner)
        {
            DefaultOwner = defaultOwner;
        }

        public EmbeddableEditorOwnerBase DefaultOwner { get; private set; }

        public virtual EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner,
            object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders,
            bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            return previousElement ?? new EmbeddableUIElementBase { Parent = parentElement, Context = ownerContext };
        }
    }

    public class EditorWithText : EmbeddableEditorBase
    {
        public EditorWithText()
            : base(new DefaultEditorOwner())
        {
        }

        public EditorWithText(EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner)
        {
        }
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : System.Windows.Forms.Control
    {
    }
}
