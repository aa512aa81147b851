/*
 * Routed event data that carries, for one raise of the given event, the names of the columns that
 * were selected and those that were unselected.
 */
#region Using Directives

using System.Windows;
using System.Collections.Generic;

#endregion // End of Using Directives
namespace DRALAREN.PelsaRa.LogBook.Controls {

   public class ColumnSelectedEventArgs : RoutedEventArgs {
      public ColumnSelectedEventArgs(RoutedEvent routedEvent) : base(routedEvent) {
      }

      /// <summary>
      /// The constructor sets neither list, so both stay null until the code that raises the event
      /// assigns them.
      /// </summary>
      public IList<string> SelectedColumnNames {
         get;
         set;
      }
      public IList<string> UnselectedColumnNames {
         get;
         set;
      }
   }
}
