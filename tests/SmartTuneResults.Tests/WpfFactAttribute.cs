using System;
using Xunit;

namespace SmartTuneResults.Tests
{
    /// <summary>
    /// A fact on classes that hold WPF types (brushes, visibility): Mono has no PresentationCore and cannot load
    /// them, so there the fact is skipped; it runs on Windows.
    /// </summary>
    public sealed class WpfFactAttribute : FactAttribute
    {
        public WpfFactAttribute()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                Skip = "needs WPF (PresentationCore), which Mono lacks";
            }
        }
    }
}
