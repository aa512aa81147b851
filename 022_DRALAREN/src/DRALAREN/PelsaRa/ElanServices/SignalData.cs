/*
 * Holds one timed intensity point: its mode, time and intensity, the analyte's index, name and
 * mass, and its replicate and reading within the declared totals. The real-time service builds
 * per-analyte replicate-by-reading matrices from it, and NumericData has the same shape.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
	public class SignalData
	{
		private int _mode;

		private double _xTime;

		private double _yIntensity;

		private int _analyteIdx;

		private int _replicate;

		/// <summary>
		/// Zero-based. The real-time service clamps a negative value to 0 on this object before
		/// using it.
		/// </summary>
		private int _reading;

		/// <summary>
		/// Together with _totalReplicates, this sizes an analyte's signal matrix when its first
		/// point arrives. Later points keep that size.
		/// </summary>
		private int _totalReadings;

		private int _totalReplicates;

		private string _analyteName;

		private double _analyteMass;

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

		public double XTime
		{
			get
			{
				return this._xTime;
			}
			set
			{
				this._xTime = value;
			}
		}

		public double YIntensity
		{
			get
			{
				return this._yIntensity;
			}
			set
			{
				this._yIntensity = value;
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

		public int Replicate
		{
			get
			{
				return this._replicate;
			}
			set
			{
				this._replicate = value;
			}
		}

		public int Reading
		{
			get
			{
				return this._reading;
			}
			set
			{
				this._reading = value;
			}
		}

		public int TotalReadings
		{
			get
			{
				return this._totalReadings;
			}
			set
			{
				this._totalReadings = value;
			}
		}

		public int TotalReplicates
		{
			get
			{
				return this._totalReplicates;
			}
			set
			{
				this._totalReplicates = value;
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

		public double AnalyteMass
		{
			get
			{
				return this._analyteMass;
			}
			set
			{
				this._analyteMass = value;
			}
		}

		/// <summary>
		/// Every value is stored as given, with no range check. For example, Reading 5 with
		/// TotalReadings 5 is accepted here and fails only when the matrix is indexed.
		/// </summary>
		public SignalData(int mode, double xTime, double yIntensity, int analyteIdx, int replicate, int reading, int totalReadings, int totalReplicates, string analyteName, double analyteMass)
		{
			this.Mode = mode;
			this.XTime = xTime;
			this.YIntensity = yIntensity;
			this.AnalyteIdx = analyteIdx;
			this.Replicate = replicate;
			this.Reading = reading;
			this.TotalReadings = totalReadings;
			this.TotalReplicates = totalReplicates;
			this.AnalyteName = analyteName;
			this.AnalyteMass = analyteMass;
		}
	}
}
