using System;

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute("ReporterPersistence", Namespace="", IsNullable=false)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ReporterPersistenceType
{
	#region Data Members
		
	private int concentrationDecimalPlacesField;
	
	private int currentSortOrderField;

	private bool displayAcquisitionDateTimeField;

	private bool displayQcColumnField;
	
	private bool displayReprocessedColumnField;

	private int intensityDecimalPlacesField;
	
	private int netIntensityDecimalPlacesField;
	
	private int rsdDecimalPlacesField;
	
	private int sdDecimalPlacesField;
	
	private int percentRecoveryDecimalPlacesField;

	private bool displaySignedBy;

	private bool displayReviewedBy;

	private bool displayApprovedBy;
	#endregion

	#region Property Accessors
	public bool DisplayReviewedBy
	{
		get
		{
			return this.displayReviewedBy;
		}
		set
		{
			this.displayReviewedBy = value;
		}
	}

	public bool DisplayApprovedBy
	{
		get
		{
			return this.displayApprovedBy;
		}
		set
		{
			this.displayApprovedBy = value;
		}
	}

	public bool DisplaySignedBy
	{
		get
		{
			return this.displaySignedBy;
		}
		set
		{
			this.displaySignedBy = value;
		}
	}

	public int ConcentrationDecimalPlaces
	{
		get
		{
			return this.concentrationDecimalPlacesField;
		}
		set
		{
			this.concentrationDecimalPlacesField = value;
		}
	}
	
	public int CurrentSortOrder
	{
		get
		{
			return this.currentSortOrderField;
		}
		set
		{
			this.currentSortOrderField = value;
		}
	}

	public bool DisplayAcquisitionDateTime
	{
		get
		{
			return this.displayAcquisitionDateTimeField;
		}
		set
		{
			this.displayAcquisitionDateTimeField = value;
		}
	}

	public bool DisplayQcColumn
	{
		get
		{
			return this.displayQcColumnField;
		}
		set
		{
			this.displayQcColumnField = value;
		}
	}
	
	public bool DisplayReprocessedColumn
	{
		get
		{
			return this.displayReprocessedColumnField;
		}
		set
		{
			this.displayReprocessedColumnField = value;
		}
	}

	public int IntensityDecimalPlaces
	{
		get
		{
			return this.intensityDecimalPlacesField;
		}
		set
		{
			this.intensityDecimalPlacesField = value;
		}
	}
	
	public int NetIntensityDecimalPlaces
	{
		get
		{
			return this.netIntensityDecimalPlacesField;
		}
		set
		{
			this.netIntensityDecimalPlacesField = value;
		}
	}
	
	public int RsdDecimalPlaces
	{
		get
		{
			return this.rsdDecimalPlacesField;
		}
		set
		{
			this.rsdDecimalPlacesField = value;
		}
	}
	
	public int SdDecimalPlaces
	{
		get
		{
			return this.sdDecimalPlacesField;
		}
		set
		{
			this.sdDecimalPlacesField = value;
		}
	}
	
	public int PercentRecoveryDecimalPlaces
	{
		get
		{
			return this.percentRecoveryDecimalPlacesField;
		}
		set
		{
			this.percentRecoveryDecimalPlacesField = value;
		}
	}
	#endregion

	#region Method Definitions

	/// <summary>
	/// Copies the contents into this class
	/// </summary>
	public void Copy(ReporterPersistenceType newPersistenceType)
	{
		this.NetIntensityDecimalPlaces = newPersistenceType.NetIntensityDecimalPlaces;
		this.ConcentrationDecimalPlaces = newPersistenceType.ConcentrationDecimalPlaces;
		this.CurrentSortOrder = newPersistenceType.CurrentSortOrder;
		this.DisplayAcquisitionDateTime = newPersistenceType.DisplayAcquisitionDateTime;
		this.DisplayQcColumn = newPersistenceType.DisplayQcColumn;
		this.DisplayReprocessedColumn = newPersistenceType.DisplayReprocessedColumn;
		this.IntensityDecimalPlaces = newPersistenceType.IntensityDecimalPlaces;
		this.PercentRecoveryDecimalPlaces = newPersistenceType.PercentRecoveryDecimalPlaces;
		this.RsdDecimalPlaces = newPersistenceType.RsdDecimalPlaces;
		this.SdDecimalPlaces = newPersistenceType.SdDecimalPlaces;
		this.DisplaySignedBy = newPersistenceType.DisplaySignedBy;
		this.DisplayReviewedBy = newPersistenceType.DisplayReviewedBy;
		this.DisplayApprovedBy = newPersistenceType.DisplayApprovedBy;
	}
	#endregion
}
