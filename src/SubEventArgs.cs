/*
 * Event data pairing a C_DataSet with a SUB_STATE value, both stored in public fields.
 */
using System;

namespace EntryTool
{
	public class SubEventArgs : System.EventArgs
	{
		public C_DataSet SubSystem;
		public SUB_STATE SubState;

		public SubEventArgs(ref C_DataSet subSystem, SUB_STATE subState)
		{
			SubSystem = subSystem;	
			SubState = subState;
		}
	}
}
