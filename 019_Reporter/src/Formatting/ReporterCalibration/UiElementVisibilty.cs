/*
 * Sets one Visibility value on a list of WPF visuals by reflection. Each element is checked at run
 * time for a public Visibility property. Elements that lack one are skipped, and a null list does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Reflection;
using System.Windows;

namespace Reporter.Formatting.ReporterCalibration
{
    public class UiElementVisibilty
    {
        public static void SetElementsVisibility(System.Collections.Generic.List<Visual> listUiVisuals, Visibility visibility)
        {
            if (listUiVisuals == null)
            {
                return;
            }
            
            foreach(var visual in listUiVisuals)
            {
                Type visualType = visual.GetType();
                // The property is looked up on the runtime type of each element.
                PropertyInfo visibilityProp = visualType.GetProperty("Visibility");

                if (null != visibilityProp)
                {
                    visibilityProp.SetValue(visual, visibility, null);
                }
            }
        }
    }
}
