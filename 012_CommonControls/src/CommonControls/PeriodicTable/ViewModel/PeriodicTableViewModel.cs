/*
 * View models that wrap the element data for binding: one per element, one per isotope, and a root
 * holding all elements plus the active one. The root builds an element view model for every entry
 * in PeriodicTableElementDataManager.Elements. Each element view model creates its isotope view
 * models once and listens to their IsSelected changes to re-announce SelectedIsotopeCount. Change
 * notifications are raised only when a value actually changes.
 */
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonControls.PeriodicTable.ViewModel
{
	public class ElementViewModel : NotificationObject
	{
		bool _isActive;

		public ElementViewModel(PeriodicTableElement element)
		{
			Element = element;
			// ToList fixes the isotope view models, so every enumeration of Isotopes sees the same
			// instances with their selection state and the handlers attached here.
			Isotopes = Element.Isotopes.Select(x =>
			{
				IsotopeViewModel isotope = new IsotopeViewModel(this, x);
				isotope.PropertyChanged += (sender, e) =>
				{
					if (e.PropertyName == Microsoft.Practices.Prism.ViewModel.PropertySupport.ExtractPropertyName(() => isotope.IsSelected))
					{
						RaisePropertyChanged(() => SelectedIsotopeCount);
					}
				};
				return isotope;
			}). ToList();
		}

		PeriodicTableElement Element { get; set; }
		public IEnumerable<IsotopeViewModel> Isotopes { get; private set; }

		public string Symbol { get { return Element.Symbol; } }
		public string Name { get { return Element.Name; } }
		public int AtomicNumber { get { return Element.AtomicNumber; } }
		public double Mass { get{ return Element.Mass; }}
		public PeriodicTableElementType Type { get { return Element.Type; } }

		public int Row { get { return Element.Row; } }
		public int Column { get { return Element.Column; } }


		public int SelectedIsotopeCount { get { return Isotopes.Count(x => x.IsSelected); } }


		public bool IsActive
		{
			get { return _isActive; }
			set
			{
				if (_isActive != value)
				{
					_isActive = value;
					RaisePropertyChanged(() => IsActive);
				}
			}
		}

		/// <summary>
		/// An element counts as enabled only when it has at least one isotope and the first one has
		/// a non-zero mass.
		/// </summary>
		public bool IsEnabled { get { return Isotopes.Any() && Isotopes.First().Mass != 0; } }
	}

	public class IsotopeViewModel : NotificationObject
	{
		bool _isSelected;


		public IsotopeViewModel(ElementViewModel element, PeriodicTableIsotope isotope)
		{
			Element = element;
			Isotope = isotope;
		}

		public ElementViewModel Element { get; private set; }
		private PeriodicTableIsotope Isotope { get; set; }

		public int Index { get { return Isotope.Index; } }
		public double Mass { get { return Isotope.Mass; } }
		public double Abundance { get { return Isotope.Abundance; } }

		/// <summary>
		/// Notifying only on an actual change keeps the grid-to-view-model-to-grid selection round
		/// trip from looping.
		/// </summary>
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					RaisePropertyChanged(() => IsSelected);
				}
			}
		}

		/// <summary>
		/// Raises no change notification; it holds how often the isotope appeared in the last list
		/// given to UpdateSelectedIsotopes.
		/// </summary>
		public int SelectedNumTimes { get; set; }
	}

	public class PeriodicTableViewModel : NotificationObject
	{
		ElementViewModel _activeElement;

		public PeriodicTableViewModel()
		{
			// This is the first read of the data manager in a fresh process, which loads and
			// caches the element data.
			Elements = PeriodicTableElementDataManager.Elements.Select(x => new ElementViewModel(x)).ToList();
		}

		public IEnumerable<ElementViewModel> Elements { get; private set; }

		public ElementViewModel ActiveElement
		{
			get { return _activeElement; }
			set
			{
				if (_activeElement != value)
				{
					_activeElement = value;
					RaisePropertyChanged(() => ActiveElement);
				}
			}
		}
	}
}
