#region Using Directives
using System;
using System.Windows;
using System.Linq;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;

using Infragistics.Controls.Charts;
using DRALAREN.PelsaRa.LogBook.Utility;
#endregion // End of Using Directives

namespace DRALAREN.PelsaRa.LogBook.Controls {
   /// <summary>
   /// Keeps one NumericYAxis per group name, tagged with that name, and one LineSeries per source
   /// item, tagged with the item itself. Groups must be in place before the series that use them.
   /// </summary>
   public class LogBookChart : XamDataChart {
      /// <summary>
      /// Every created series binds its X axis by element name to this value, so an axis with this
      /// name must be resolvable by that binding.
      /// </summary>
      private const string XAxisName = "LogBookChart_XAxis";

      public static readonly DependencyProperty GroupsSourceProperty;
      public static readonly DependencyProperty SeriesSourceProperty;
      public static readonly DependencyProperty SeriesTitlePathProperty;
      public static readonly DependencyProperty SeriesGroupPathProperty;
      public static readonly DependencyProperty SeriesValuesPathProperty;
      public static readonly DependencyProperty SeriesBrushPathProperty;

      static LogBookChart() {
         GroupsSourceProperty  = DependencyProperty.Register("GroupsSource", typeof(IEnumerable<string>), typeof(LogBookChart),
                                                             new UIPropertyMetadata(null, (d, e) => ((LogBookChart)d).OnGroupsSourceChanged(e)));

         SeriesSourceProperty = DependencyProperty.Register("SeriesSource", typeof(IEnumerable), typeof(LogBookChart),
                                                             new UIPropertyMetadata(null, (d, e) => ((LogBookChart)d).OnSeriesSourceChanged(e)));

         // A path change re-runs only the add pass, so series already created keep the bindings
         // made from the earlier paths.
         SeriesTitlePathProperty = DependencyProperty.Register("SeriesTitlePath", typeof(string), typeof(LogBookChart), 
                                                               new UIPropertyMetadata(null, (d, e) => ((LogBookChart)d).UpdateSeries()));

         SeriesGroupPathProperty = DependencyProperty.Register("SeriesGroupPath", typeof(string), typeof(LogBookChart),
                                                               new UIPropertyMetadata(null, (d, e) => ((LogBookChart)d).UpdateSeries()));

         SeriesValuesPathProperty = DependencyProperty.Register("SeriesValuesPath", typeof(string), typeof(LogBookChart),
                                                                new UIPropertyMetadata(null, (d, e) => ((LogBookChart)d).UpdateSeries()));

         SeriesBrushPathProperty = DependencyProperty.Register("SeriesBrushPath", typeof(string), typeof(LogBookChart),
                                                               new UIPropertyMetadata(null, (d, e) => ((LogBookChart)d).UpdateSeries()));

         DefaultStyleKeyProperty.OverrideMetadata(typeof(LogBookChart),
                                                     new FrameworkPropertyMetadata(typeof(LogBookChart)));
      }

      public LogBookChart() {
      }

      public IEnumerable<string> GroupsSource {
         get { return (IEnumerable<string>)GetValue(GroupsSourceProperty); }
         set { SetValue(GroupsSourceProperty, value); }
      }

      public IEnumerable SeriesSource {
         get { return (IEnumerable)GetValue(SeriesSourceProperty); }
         set { SetValue(SeriesSourceProperty, value); }
      }

      public string SeriesTitlePath {
         get { return (string)GetValue(SeriesTitlePathProperty); }
         set { SetValue(SeriesTitlePathProperty, value); }
      }

      public string SeriesGroupPath {
         get { return (string)GetValue(SeriesGroupPathProperty); }
         set { SetValue(SeriesGroupPathProperty, value); }
      }

      public string SeriesValuesPath {
         get { return (string)GetValue(SeriesValuesPathProperty); }
         set { SetValue(SeriesValuesPathProperty, value); }
      }

      public string SeriesBrushPath {
         get { return (string)GetValue(SeriesBrushPathProperty); }
         set { SetValue(SeriesBrushPathProperty, value); }
      }

      private void OnGroupsSourceChanged(DependencyPropertyChangedEventArgs e) {
         //watch the collection changed event
         var oldCollection = e.OldValue as INotifyCollectionChanged;
         // Detaching stops a replaced collection from still adding or removing axes.
         if(oldCollection != null) {
            oldCollection.CollectionChanged -= GroupsSource_CollectionChanged;
         }
         var newCollection = e.NewValue as INotifyCollectionChanged;
         if(newCollection != null) {
            newCollection.CollectionChanged += GroupsSource_CollectionChanged;
         }

         //update the horizontal axes
         UpdateGroups((IEnumerable<string>)e.OldValue, (IEnumerable<string>)e.NewValue);
      }

      private void GroupsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
         // Add has no old items and Remove has no new ones. On Reset both are null, so a reset
         // changes no axes.
         var removes = e.OldItems?.Cast<string>();
         var adds    = e.NewItems?.Cast<string>();

         UpdateGroups(removes, adds);
      }

      /// <summary>
      /// Removing a group's axis leaves any series assigned to that axis in place.
      /// </summary>
      private void UpdateGroups(IEnumerable<string> removes, IEnumerable<string> adds) {
         //remove the columns that have been removed
         removes = removes ?? Enumerable.Empty<string>( );
         adds    = adds    ?? Enumerable.Empty<string>( );

         //actual removes are simply the difference between adds and removes
         removes = removes.Where(x => adds.Contains(x) == false);
         // A name in both lists keeps its axis. Example: removes {A, B} and adds {B, C} remove
         // only A's axis, then add C's if it is missing.
         foreach(var remove in removes) {
            //attempt to find the axes with the correct name
            var axis = this.Axes.OfType<NumericYAxis>().FirstOrDefault(x => (string)x.Tag == remove);
            // Only the first axis with the name is removed. Tags are cast to string, so a
            // NumericYAxis with a non-string Tag makes this throw.
            if(axis != null) {
               //if we've found the axes, then remove it
               this.Axes.Remove(axis);
            }
         }

         //add the new axes and columns
         foreach(var add in adds) {
            //attempt to find the axes with the correct name
            var axis = this.Axes.OfType<NumericYAxis>( ).FirstOrDefault(x => (string)x.Tag == add);
            // An existing axis is reused, so repeated names still give one axis per name.
            if(axis == null) {
               //if we couldn't find an existing axes, then create a new one
               axis = new NumericYAxis {
                  Tag = add
               };
               this.Axes.Add(axis);
            }
         }

         //now we need to any axes the for the labels on the left/right (alternating)
         var i = 0;
         // Runs over every NumericYAxis in collection order after each change, so positions shift
         // when an axis is removed. Example: three axes are placed left, right, left.
         foreach(var axis in this.Axes.OfType<NumericYAxis>( )) {
            var settings = axis.LabelSettings;
            if(settings == null) {
               settings             = new AxisLabelSettings( );
               axis.LabelSettings   = settings;
            }

            // Only axes with left-side labels draw major gridlines.
            var isEven               = (i % 2) == 0;
            settings.Location        = isEven ? AxisLabelsLocation.OutsideLeft : AxisLabelsLocation.OutsideRight;
            axis.MajorStrokeThickness = isEven ? 1 : 0;
            i++;
         }
      }

      private void OnSeriesSourceChanged(DependencyPropertyChangedEventArgs e) {
         //subscribe to the collection changed event
         var oldCollection = e.OldValue as INotifyCollectionChanged;
         if(oldCollection != null) {
            oldCollection.CollectionChanged -= SeriesSource_CollectionChanged;
         }
         var newCollection = e.NewValue as INotifyCollectionChanged;
         if(newCollection != null) {
            newCollection.CollectionChanged += SeriesSource_CollectionChanged;
         }

         //we need to clear all of the legend items manually
         if(this.Legend != null) {
            // ToArray copies the children first, because removing from the collection being walked
            // would break the enumeration.
            foreach(var item in this.Legend.Children.ToArray( )) {
               //remove the item from the legend, otherwise we will got an error trying to set the chart itself on it
               if(this.Legend.Children.Contains(item)) {
                  this.Legend.Children.Remove(item);
               }
            }
         }

         //perform the update
         UpdateSeries((IEnumerable)e.OldValue, (IEnumerable)e.NewValue);
      }

      private void SeriesSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
         // A Reset carries no item lists, so every tagged series is checked against the source.
         if(e.Action == NotifyCollectionChangedAction.Reset) {
            UpdateSeries(this.Series.Select(x => x.Tag).Where(x => x != null).ToArray( ), SeriesSource);
            return;
         }
         UpdateSeries(e.OldItems, e.NewItems);
      }

      private void UpdateSeries() {
         // Passing no removes keeps every existing series, and only items without a series get
         // one.
         UpdateSeries(null, SeriesSource);
      }

      private void UpdateSeries(IEnumerable removes, IEnumerable adds) {
         removes        = removes == null ? Enumerable.Empty<object>( ) : removes.Cast<object>( );
         var addObjs    = adds    == null ? Enumerable.Empty<object>( ) : adds.   Cast<object>( );


         //actual removes are simply the difference between adds and removes
         removes = ((IEnumerable<object>)removes).Where(x => addObjs.Contains(x) == false);
         // Items are matched with Equals here but matched to series tags by reference below. An
         // item found in both lists keeps its series.
         foreach(var remove in removes) {
            //attempt to find the series with the correct tag
            var series = this.Series.FirstOrDefault(x => x.Tag == remove);
            if(series != null) {
               //if we've found the series, then remove it
               this.Series.Remove(series);
            }
         }

         // Nothing is built until the groups, the source and the group, values and title paths are
         // set (series of a source that goes are removed above all the same). The brush path is not
         // checked.
         if((GroupsSource       == null) || 
            (SeriesSource       == null) || 
            String.IsNullOrEmpty(SeriesGroupPath)   || 
            String.IsNullOrEmpty(SeriesValuesPath)  ||
            String.IsNullOrEmpty(SeriesTitlePath)) 
         {
            return;
         }

         //add the new series
         foreach(var add in addObjs) {
            //attempt to find the series with the correct tag
            var series = this.Series.FirstOrDefault(x => x.Tag == add);
            // The group axis is looked up with Single, which throws unless exactly one axis
            // carries the item's group name.
            if(series == null) {
               //get the axis name from the object
               var groupName  = (string)ReflectionUtility.GetProperty(add, this.SeriesGroupPath);

               //if we couldn't find an existing series, then create a new one
               series = new LineSeries {
                  DataContext = add,
                  YAxis       = this.Axes.OfType<NumericYAxis>( ).Single(x => (string)x.Tag == groupName),
                  Tag         = add,
               };

               //bind the various paths
               series.SetBinding(Infragistics.Controls.Charts.Series.ItemsSourceProperty, new System.Windows.Data.Binding(SeriesValuesPath));
               // These paths resolve against DataContext, which is the item.
               series.SetBinding(Infragistics.Controls.Charts.Series.BrushProperty,       new System.Windows.Data.Binding(SeriesBrushPath));
               series.SetBinding(Infragistics.Controls.Charts.Series.TitleProperty,       new System.Windows.Data.Binding(SeriesTitlePath));
               series.SetBinding(HorizontalAnchoredCategorySeries.XAxisProperty,       new System.Windows.Data.Binding { ElementName = XAxisName });

               this.Series.Add(series);
            }
         }
      }
   }
}
