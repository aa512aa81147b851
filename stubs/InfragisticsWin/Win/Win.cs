// Stand-in for Infragistics WinForms (Infragistics.Win, Infragistics.Shared): appearances, the UI element
// tree, draw filters and text editors. Appearances are plain property bags; a text editor keeps its owner
// settings' format, in which the grid (UltraWinGrid.cs) shows a cell's number.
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
    /// <summary>
    /// This enum has no Default member, unlike the Infragistics one, whose first and zero value is
    /// Default. So here an unset FontData.Bold or Italic reads as True rather than Default.
    /// </summary>
    public enum DefaultableBoolean { True, False }

    public enum UIElementBorderStyle { None }

    public enum TextTrimming { EllipsisCharacter }

    public enum Alpha { Transparent, UseAlphaLevel }

    public enum VAlign { Middle }

    public enum HAlign { Left, Center, Right }

    public enum ImageBackgroundStyle { Centered }

    [Flags]
    public enum DrawPhase
    {
        None = 0,
        BeforeDrawBorders = 16,
        BeforeDrawFocus = 1024
    }

    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }

        public DefaultableBoolean Italic { get; set; }

        public string BoldAsString
        {
            get { return Bold.ToString(); }
            set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
        }

        public float SizeInPoints { get; set; }
    }

    public class AppearanceBase
    {
        private readonly FontData _fontData = new FontData();

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Color BorderColor { get; set; }

        public Alpha ForegroundAlpha { get; set; }

        public Alpha ThemedElementAlpha { get; set; }

        public FontData FontData { get { return _fontData; } }

        public TextTrimming TextTrimming { get; set; }

        public HAlign TextHAlign { get; set; }

        public VAlign TextVAlign { get; set; }

        public string TextVAlignAsString
        {
            get { return TextVAlign.ToString(); }
            set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); }
        }

        public object ImageBackground { get; set; }

        public ImageBackgroundStyle ImageBackgroundStyle { get; set; }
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
    }

    public class AppearanceData
    {

        public VAlign TextVAlign { get; set; }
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
    }

    public class UIElementEventArgs : EventArgs
    {
        /// <summary>
        /// Nothing in this stub ever sets this, so it is always null, unlike Infragistics, where
        /// the event arguments carry the element the event is about.
        /// </summary>
        public UIElement Element { get; private set; }
    }

    public struct UIElementDrawParams
    {
        private AppearanceData _appearanceData;

        public UIElement Element { get; set; }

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
    }

    public class DefaultEditorOwner : EmbeddableEditorOwnerBase
    {
        public DefaultEditorOwner(DefaultEditorOwnerSettings settings)
        {
            Settings = settings;
        }

        public DefaultEditorOwnerSettings Settings { get; private set; }
    }
}

namespace Infragistics.Win
{
    public abstract class EmbeddableEditorBase
    {
        public virtual EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner,
            object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders,
            bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            // Only previousElement or a bare element with the given parent and owner context comes
            // back, and the other arguments are ignored, unlike Infragistics, where the editor
            // builds its own element with text and edit elements inside.
            return previousElement ?? new EmbeddableUIElementBase { Parent = parentElement, Context = ownerContext };
        }
    }

    public class EditorWithText : EmbeddableEditorBase
    {
        public EditorWithText(EmbeddableEditorOwnerBase defaultOwner)
        {
            var owner = defaultOwner as UltraWinEditors.DefaultEditorOwner;
            Format = owner == null ? null : owner.Settings.Format;
        }

        /// <summary>The owner settings' number format, which the grid shows the cell's value in.</summary>
        internal string Format { get; private set; }
    }
}

