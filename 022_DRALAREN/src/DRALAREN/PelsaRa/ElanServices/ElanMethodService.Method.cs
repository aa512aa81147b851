namespace DRALAREN.PelsaRa.ElanServices
{
	/// <summary>
	/// The method document half of ElanMethodService, over the application's current method and its
	/// file loader.
	/// </summary>
	public partial class ElanMethodService
	{
		/// <summary>
		/// Sets the replicate count of the current method; ignored when no method is loaded.
		/// </summary>
		public virtual unsafe int Replicate
		{
			set
			{
				if (Module1.g_pElanMethodCurrent != null)
				{
					Module1.CElanMethodData_SetReplicates((CElanMethodData*)Module1.g_pElanMethodCurrent, value);
				}
			}
		}

		/// <summary>
		/// Seconds per replicate of the current method, as text; empty when no method is loaded.
		/// </summary>
		public virtual unsafe string ReplicateTime
		{
			get
			{
				string result;
				if (Module1.g_pElanMethodCurrent != null)
				{
					result = Module1.CElanMethodData_GetReplicateTime((CElanMethodData*)Module1.g_pElanMethodCurrent).ToString();
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
		}

		/// <summary>
		/// Loads the file as the current method.
		/// </summary>
		public virtual void OpenMethod(string methodFilePath)
		{
			Module1.LoadFile(ELANFILE_TYPE.ELANFILE_METHOD, methodFilePath);
		}

		/// <summary>
		/// Saves the current method to the file it was opened from.
		/// </summary>
		public virtual void SaveCurrentMehtod()
		{
			Module1.SaveFile(ELANFILE_TYPE.ELANFILE_METHOD, null);
		}

		public virtual void SaveMethod(string filePath)
		{
			Module1.SaveFile(ELANFILE_TYPE.ELANFILE_METHOD, filePath);
		}
	}
}
