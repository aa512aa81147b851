using System;
using DRALAREN.PelsaRa.Utility;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.Models
{
    /// <summary>
    /// One acquisition environment (gas profile): its id and name, gas, channel and mode, and the
    /// cell settings. Flow is empty (null) when no flow is set.
    /// </summary>
    public class AcqEnvItemModel : ICloneable
    {
        /// <summary>
        /// The settling delay a new environment gets when its DACs are unlinked.
        /// </summary>
        public const int DefaultSettlingDelay = 30;

        /// <summary>
        /// The RPq an environment gets when none is given, inside the valid RPq range.
        /// </summary>
        public const double DefaultRpq = 0.25;

        public AcqEnvItemModel(int acqEnvId, string acqName, string gasName, ChannelEnum channel, Mode mode,
            double? flow = null, int delay = 0, double rpa = 0, double rpq = DefaultRpq,
            bool defaultQid = true, bool dacsLinked = true, double settlingDelay = 0)
        {
            AcqEnvId = acqEnvId;
            AcqName = acqName;
            GasName = gasName;
            Channel = channel;
            Mode = mode;
            Flow = flow;
            Delay = delay;
            Rpa = rpa;
            Rpq = rpq;
            DefaultQid = defaultQid;
            DacsLinked = dacsLinked;
            SettlingDelay = (int)settlingDelay;
        }

        public AcqEnvItemModel(AcqEnvItemModel other)
            : this(other.AcqEnvId, other.AcqName, other.GasName, other.Channel, other.Mode, other.Flow, other.Delay,
                other.Rpa, other.Rpq, other.DefaultQid, other.DacsLinked, other.SettlingDelay)
        {
        }

        public int AcqEnvId { get; set; }
        public string AcqName { get; set; }
        public string GasName { get; set; }
        public ChannelEnum Channel { get; set; }
        public Mode Mode { get; set; }
        public double? Flow { get; set; }
        public int Delay { get; set; }
        public double Rpa { get; set; }
        public double Rpq { get; set; }
        public bool DefaultQid { get; set; }
        public bool DacsLinked { get; set; }
        public int SettlingDelay { get; set; }

        public object Clone()
        {
            return new AcqEnvItemModel(this);
        }
    }
}
