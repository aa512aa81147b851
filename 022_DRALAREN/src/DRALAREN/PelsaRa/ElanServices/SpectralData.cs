/*
 * Holds one point of a mass spectrum: the intensity at one mass, for a mode and replicate. The
 * real-time service keys it first by Replicate and then by XMass. It never reads TotalReadings or
 * TotalReplicates from this type.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
	public class SpectralData
	{
		private int _mode;

		private double _xMass;

		private double _yIntensity;

		private int _replicate;

		private int _totalReadings;

		private int _totalReplicates;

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

		public double XMass
		{
			get
			{
				return this._xMass;
			}
			set
			{
				this._xMass = value;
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

		/// <summary>
		/// Unlike SignalData there is no analyte or reading, so a spectral point changes only
		/// ReplicateCount in the run.
		/// </summary>
		public SpectralData(int mode, double xMass, double yIntensity, int replicate, int totalReadings, int totalReplicates)
		{
			this.Mode = mode;
			this.XMass = xMass;
			this.YIntensity = yIntensity;
			this.Replicate = replicate;
			this.TotalReadings = totalReadings;
			this.TotalReplicates = totalReplicates;
		}
	}
}
