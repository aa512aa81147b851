/*
 * Reads installation and user settings from one registry path and writes one of them. Machine-wide
 * values come from HKEY_LOCAL_MACHINE: program directory, instrument type, model, family, settling
 * time, logging flag, install address and simulation code. The folder properties come from
 * HKEY_CURRENT_USER under the same subpath. Every getter opens the key afresh on each call. A
 * missing key yields an empty string, a default, false or the fallback model rather than an error.
 */
namespace CommonControls {
  using Microsoft.Win32;

  public class PelsaraRegistry {
	// Pelsara Registry Variables
	private const string PelsaraProgramDirectory  = "Program.Directory";
	private const string PelsaraInstrumentType    = "Instrument.Type";
	private const string PelsaraInstrumentFamily  = "Instrument.Family";
	private const string NormalSettlingTime      = "SettlingTime.Normal";
	/// <summary>
	/// Shared by every getter and the setter; the same subpath is used under both registry hives.
	/// </summary>
	private const string PelsaraRegistryKey       = @"SOFTWARE\GalleVan Torsano\PelsaRa\CurrentVersion";

	private const string MethodDirectory         = "Method_Directory";
	private const string SampleDirectory         = "Sample_Directory";
	private const string ReportOptionsDirectory  = "ReportOptions_Directory";
	private const string ReportOutputDirectory   = "ReportOutput_Directory";
	private const string ConditionsFolderKey     = "Optimize_Directory";
	private const string InstallAddressKey       = "InstallAddress";
	private const string FlexModeSimulationCodeKey = "FlexModeSimulationCode";
	private const string InstrumentModelKey        = "Instrument.Model";
	private const string EnableLogging           = "Log";
	//Functions
	public static string GetProgramDirectory() {
		string programDirectory = "";
		RegistryKey key = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey);
		if (key != null) {
		  // If the key exists but the value does not, GetValue returns null, so this getter can
		  // return null as well as an empty string.
		  programDirectory = (string)key.GetValue(PelsaraProgramDirectory);
		}

		return programDirectory;
	}

	public static bool IsLoggingEnabled() {
		bool loggingEnabled = false;
		// Only a DWORD value of exactly 1 enables logging. A missing key or value, any other
		// number, or a string "1" gives false; the as-cast turns a string into null.
		var loggingKey = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey)?.GetValue(EnableLogging) as int?;
		if (loggingKey == 1) {
			loggingEnabled = true;
		}

		return loggingEnabled;
	}

	public static string GetInstrumentType() {
		RegistryKey key = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey);
		// Four known type strings are mapped to single-letter codes. Any other value, including a
		// null value, is returned unchanged, and a missing key gives an empty string.
		string instrumentType = key == null ? "" : (string)key.GetValue(PelsaraInstrumentType);

		if (instrumentType == "Meteor DRC II") {
		  return "S";
		}

		if (instrumentType == "Meteor DRC-e") {
		  return "X";
		}

		if (instrumentType == "Meteor Model-3") {
		  return "D";
		}

		if (instrumentType == "Meteor 9000") {
		  return "Q";
		}

		return instrumentType;
	}

        public static InstrumentType GetInstrumentModel() {
          RegistryKey key = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey);
          string instrumentType = key == null ? "" : (string)key.GetValue(InstrumentModelKey);

          // Models are grouped by their stored string. Matching is exact and case-sensitive, so
          // "300S" does not match "300s".
          if (instrumentType == "300s" || instrumentType == "300d" || instrumentType == "350s" || instrumentType == "350d") {
            return InstrumentType.PelsaraSD;
          }

          if (instrumentType == "300x" || instrumentType == "350x") {
            return InstrumentType.PelsaraX;
          }

          if (instrumentType == "300q" || instrumentType == "350q")
          {
            return InstrumentType.PelsaraQ;
          }

          if (instrumentType == "1000x") {
            return InstrumentType.GamaX;
          }

          // Any unrecognised string, a missing value or a missing key falls through to Gama.
          return InstrumentType.Gama;
        }

        /// <summary>
        /// Gama and GamaX form one family; PelsaraSD, PelsaraX and PelsaraQ are outside it.
        /// </summary>
        public static bool IsGamaFamily(InstrumentType instrumentType) {
          return instrumentType == InstrumentType.Gama || instrumentType == InstrumentType.GamaX;
        }

	public static string GetInstrumentFamily() {
	  string instrumentFamily = "";
	  RegistryKey key = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey);
	  if (key != null) {
		instrumentFamily = (string)key.GetValue(PelsaraInstrumentFamily);
	  }

	  return instrumentFamily;
	}

	public static string GetNormalSettlingTime(string defaultMin) {
	  RegistryKey key = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey);
	  // Falls back to defaultMin when the key is missing, and also, through the check below, when
	  // the stored value is missing or empty.
	  string normalSettlingTime = key == null ? defaultMin : (string)key.GetValue(NormalSettlingTime);

	  if (!string.IsNullOrEmpty(normalSettlingTime)) {
	    return normalSettlingTime;
	  }

	  return defaultMin;
	}

	public static void SetNormalSettlingTime(string settlingTime) {
	  // If the key does not exist, nothing is written and the key is not created.
	  RegistryKey key = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey, true); // true indicates Readonly false
	  if (key != null) {
		key.SetValue(NormalSettlingTime, settlingTime, RegistryValueKind.String);
		key.Close();
	  }
	}

	public static string MethodFolder {
	  get {
		string methodDirectory = string.Empty;
		// The folder properties read the per-user hive, so each Windows user can have different
		// folders. As with the other getters, a key that is present with a missing value returns
		// null.
		RegistryKey key = Registry.CurrentUser.OpenSubKey(PelsaraRegistryKey);
		if (key != null) {
		  methodDirectory = (string)key.GetValue(MethodDirectory);
		}

		return methodDirectory;
	  }
	}

	public static string BatchFolder {
	  get {
		string batchDirectory = string.Empty;
		RegistryKey key = Registry.CurrentUser.OpenSubKey(PelsaraRegistryKey);
		if (key != null) {
		  batchDirectory = (string)key.GetValue(SampleDirectory);
		}

		return batchDirectory;
	  }
	}

	public static string ReportOptionsFolder {
	  get {
		string reportOptionsDirectory = string.Empty;
		RegistryKey key = Registry.CurrentUser.OpenSubKey(PelsaraRegistryKey);
		if (key != null) {
		  reportOptionsDirectory = (string)key.GetValue(ReportOptionsDirectory);
		}

		return reportOptionsDirectory;
	  }
	}

	public static string ReportOutputFolder {
	  get {
		string reportOutputDirectory = string.Empty;
		RegistryKey key = Registry.CurrentUser.OpenSubKey(PelsaraRegistryKey);
		if (key != null) {
		  reportOutputDirectory = (string)key.GetValue(ReportOutputDirectory);
		}

		return reportOutputDirectory;
	  }
	}

	public static string ConditionsFolder {
	  get {
		string conditionsFolder = string.Empty;
		RegistryKey key = Registry.CurrentUser.OpenSubKey(PelsaraRegistryKey);
		if (key != null) {
		  conditionsFolder = (string)key.GetValue(ConditionsFolderKey);
		}

		return conditionsFolder;
	  }
	}

	public static string InstallAddress {
	  get {
		string installAddress = string.Empty;
		// Unlike the folder properties, the install address and simulation code come from the
		// machine-wide hive.
		RegistryKey key = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey);
		if (key != null) {
		  installAddress = (string)key.GetValue(InstallAddressKey);
		}

		return installAddress;
	  }
	}

	public static string FlexModeSimulationCode {
          get {
            string flexModeSimulationCode = string.Empty;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(PelsaraRegistryKey);
            if (key != null) {
              flexModeSimulationCode = (string) key.GetValue(FlexModeSimulationCodeKey);
            }

            return flexModeSimulationCode;
          }
        }

  }
}
