/*
 * Holds summary statistics for one analyte in one mode: average, standard deviation and relative
 * standard deviation, along with the analyte's index, name and mass. The real-time service stores
 * these values at AnalyteIdx in the detector lists for Mode.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
	public class NumericDataSummary
	{
		private int _mode;

		private int _analyteIdx;

		private double _mass;

		private string _analyteName;

		private double _average;

		private double _sd;

		private double _rsd;

		public int Mode
		{
			get
			{
				return this._mode;
			}
			set
			{
				this._mode = value;
			}
		}

		public int AnalyteIdx
		{
			get
			{
				return this._analyteIdx;
			}
			set
			{
				this._analyteIdx = value;
			}
		}

		public double Mass
		{
			get
			{
				return this._mass;
			}
			set
			{
				this._mass = value;
			}
		}

		public string AnalyteName
		{
			get
			{
				return this._analyteName;
			}
			set
			{
				this._analyteName = value;
			}
		}

		public double Average
		{
			get
			{
				return this._average;
			}
			set
			{
				this._average = value;
			}
		}

		public double Sd
		{
			get
			{
				return this._sd;
			}
			set
			{
				this._sd = value;
			}
		}

		public double Rsd
		{
			get
			{
				return this._rsd;
			}
			set
			{
				this._rsd = value;
			}
		}

		/// <summary>
		/// The SD and RSD parameters fill Sd and Rsd. Nothing is checked here; the real-time
		/// service later trims AnalyteName and indexes by AnalyteIdx, so both must be usable there.
		/// </summary>
		public NumericDataSummary(int mode, int analyteIdx, double mass, string analyteName, double average, double SD, double RSD)
		{
			this.Mode = mode;
			this.AnalyteIdx = analyteIdx;
			this.Mass = mass;
			this.AnalyteName = analyteName;
			this.Average = average;
			this.Sd = SD;
			this.Rsd = RSD;
		}
	}
}
