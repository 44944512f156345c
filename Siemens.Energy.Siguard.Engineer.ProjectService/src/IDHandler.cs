using System;
using System.IO;
using System.Globalization;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
	/// <summary>
	/// Keeps plant item numbers in a fixed table of 65535 entries. Only the first NoIDs entries are
	/// live, and they are sorted by Value whenever numbers are handed out, read or written.
	/// </summary>
	public class IDHandler
	{
		private class ID
		{
			private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
			public UInt32 Value;
			public DateTime CreationDate;
			public bool DeletionDateExists;
			public DateTime DeletionDate;
			public bool Persistent;

			public ID()
			{
				Value = 0;
				CreationDate = Convert.ToDateTime("1900-01-01", m_Ci);
				DeletionDateExists = false;
				DeletionDate = Convert.ToDateTime("1900-01-01", m_Ci);
				Persistent = false;
			}
		}
		private static String cSeparator = ",";
		private static UInt32 cMaxIDs = 65535;
		private UInt32 NoIDs = 0;
		private ID[] IDs = new ID[cMaxIDs];
		private string _StorageFileName = "";

		public IDHandler(string StorageFileName)
		{
			for (UInt32 i = 0; i < cMaxIDs; i++)
			{
				IDs[i] = new ID();
			}

			bool ret = ReadIDFile(StorageFileName);
			if (ret)
			{
				_StorageFileName = StorageFileName;
			}
		}

		// public methods
		public UInt32 getNextID()
		{
			// To ensure that the project files can be transfered to a project
			// management system based on an SQL database, we use a lower boundary 
			// of 1000 for the numbering of all plant items. All
			// numbers from 0 to 999 must be considered reserved and should not
			// be used (to ensure compatibility, 0 should never be used).
			UInt32 NextID = 0;
			UInt32 lowerBoundary = 1000;
			UInt32 i = 0;
			bool idFound = false;

			SortIDs();
			NextID = lowerBoundary;
			if (NoIDs > 0)
			{
				i = 0;
				// Looks for the first gap above 1000. For values 1000, 1001 and 1005, the scan
				// stops at 1001, sees 1005 > 1002, and returns 1002. Numbers marked deleted stay
				// in the table, so they are never handed out again.
				while (i < NoIDs - 1)
				{
					if (IDs[i].Value > NextID)
					{
						NextID = IDs[i].Value;
						if (IDs[i + 1].Value > NextID + 1)
						{
							NextID = NextID + 1;
							idFound = true;
							break;
						}
					}
					i++;
				}
			}
			if (!idFound)
			{
				if (NoIDs > 0)
				{
					// With no gap found, the number after the highest one is used. A table holding
					// only values below 1000 still yields 1000.
					NextID = IDs[NoIDs - 1].Value + 1;
					if (NextID < lowerBoundary)
					{
						NextID = lowerBoundary;
					}
				}
				else
				{
					NextID = lowerBoundary;
				}
			}
			addID(NextID);
			return NextID;
		}

		public bool checkID(UInt32 id)
		{
			// Check, if the passed id is already allocated to a device.
			// If so, return false; otherwise add it and return true
			UInt32 i = 0;
			bool idSearchRunning = true;
			bool retVal = false;

			// The loop reads IDs[0] before it checks NoIDs. With an empty table this compares
			// against an unused entry whose Value is 0, so checkID(0) returns false.
			while (idSearchRunning)
			{
				if (id == IDs[i].Value)
				{
					// The ID is already in use; --> Leave with false.
					idSearchRunning = false;
				}
				i++;
				if (idSearchRunning && i >= NoIDs)
				{
					// The id could not be found in the ID list.
					// --> Add it!
					addID(id);
					retVal = true;
					idSearchRunning = false;
				}
			}
			return retVal;
		}

		public void delUnusedIDs(ConfigDataUndoWrapper cd)
		{
			//Go through the IDs one by one and check if it is
			//in use; if not, then call DelID.

			for(uint i=0; i < NoIDs; i++)
			{
				if(!cd.IsIdUsed(IDs[i].Value))
				{
					delID(IDs[i].Value);
				}			
			}
		}

		/// <summary>
		/// Appends without sorting. No bound check is made, so more than 65535 entries throws
		/// IndexOutOfRangeException.
		/// </summary>
		private void addID(UInt32 id)
		{
			IDs[NoIDs].Value = id;
			IDs[NoIDs].CreationDate = DateTime.Now;
			NoIDs++;
		}

		public void delID(UInt32 id)
		{
			UInt32 i = 0;
			bool idSearchRunning = true;

			// search for the passed ID and mark it as "deleted"
			while (idSearchRunning)
			{
				// A number that came from the file is only marked deleted, so the next write keeps
				// its line with a deletion date. A number created in this session is removed
				// outright.
				if (id == IDs[i].Value)
				{
					// Leave without going any further:
					idSearchRunning = false;
					if (IDs[i].Persistent)
					{
						// The ID also exists on the hard disk.
						// We must not clear the memory since
						// upon saving the ID list, only memory
						// IDs will be written to the hard disk.
						// If we would from the memory, the change
						// would not be recognized by the hard disk.
						IDs[i].DeletionDateExists = true;
						IDs[i].DeletionDate = System.DateTime.Now;
					}
					else
					{
						ClearID(i);
					}
				}
				i++;
				if (idSearchRunning && i >= NoIDs)
				{
					// The id could not be found in the IDs-List;
					// for sake of safety we add it here now.
					// Callers of this method may rely an ID
					// being not wanted anymore after calling
					// this method.
					addID(id);
					idSearchRunning = false;
				}
			}
		}

		private void ClearID(UInt32 iID)
		{
			// basically all we need to do here is to
			// cancel the entry iID by overwriting
			// it with the next entry etc...
			if (!IDs[iID].Persistent)
			{
				// Shifts later entries down by one. The last pass reads IDs[NoIDs], which is an
				// unused entry when the table is not full.
				for (UInt32 i = iID; i < NoIDs; i++)
				{
					IDs[i] = HCloner.DeepCopy<ID>(IDs[i + 1]);
				}
				NoIDs--;
			}
		}

		private void SortIDs()
		{
			ID temp;
			UInt32 i, j;

			// if the array has less than 2 elements then it must already
			// be sorted
			if (NoIDs < 2)
				return;

			// now swap the first element with any element smaller,
			// then swap the second with any smaller element below
			// that, etc.
			for (i = NoIDs - 1; i > 0; i--)
			{
				for (j = 0; j < i; j++)
				{
					if (IDs[j].Value > IDs[j + 1].Value)
					{
						temp = IDs[j];
						IDs[j] = IDs[j + 1];
						IDs[j + 1] = temp;
					}
				}
			}
		}

		private bool ReadIDFile(string StorageFileName)
		{
			String sArray = "";
			String sDeletionDate = "";
			int iSep1 = 0;
			int iSep2 = 0;

			StreamReader IdFile = new StreamReader(StorageFileName);
			while (!IdFile.EndOfStream)
			{
				sArray = IdFile.ReadLine();
				if (sArray.Length > 0)
				{
					// The line is divided in 3 parts:
					// 1. ID number
					// 2. Creation date
					// 3. Deletion date (may be empty)
					iSep1 = sArray.IndexOf(cSeparator);
					iSep2 = sArray.IndexOf(cSeparator, iSep1 + 1);
					sDeletionDate = sArray.Substring(iSep2 + 1);
					// The line format is "value,yyyy-MM-dd,deletion date", for example
					// "1002,2020-05-01,". A line without two commas makes Substring or the
					// conversion throw.
					IDs[NoIDs].Value = Convert.ToUInt32(sArray.Substring(0, iSep1), CultureInfo.InvariantCulture);
					IDs[NoIDs].CreationDate = Convert.ToDateTime(sArray.Substring(iSep1 + 1, iSep2 - iSep1 - 1), CultureInfo.InvariantCulture);
					IDs[NoIDs].Persistent = true;
					if(sDeletionDate.Length > 0)
					{
						IDs[NoIDs].DeletionDate = Convert.ToDateTime(sDeletionDate, CultureInfo.InvariantCulture);
						IDs[NoIDs].DeletionDateExists = true;
					}
					NoIDs++;
				}
			}
			// getNextID needs ascending order for its gap search.
			SortIDs();
			IdFile.Close();
			return true;
		}

		public bool WriteIDFile()
		{
			return WriteIDFile(_StorageFileName);
		}

		public bool WriteIDFile(string StorageFileName)
		{
			CultureInfo CI = CultureInfo.InvariantCulture;

			// now write everything to the file:
			SortIDs();
			// Overwrites the whole file, including entries marked deleted. Dates keep only the
			// day.
			StreamWriter IdFile = new StreamWriter(StorageFileName);
			for (int i = 0; i < NoIDs; i++)
			{
				String sDeletionDate = "";
				if(IDs[i].DeletionDateExists)
				{
					sDeletionDate = IDs[i].DeletionDate.ToString("yyyy-MM-dd", CI);
				}
				UInt32 id = IDs[i].Value;
				String IdStr = id.ToString(CI);
				IdFile.WriteLine(IdStr + cSeparator + IDs[i].CreationDate.ToString("yyyy-MM-dd", CI) + cSeparator + sDeletionDate);
			}
			IdFile.Close();
			return true;
		}
	}
}
