/*
 * Answers questions about a named data object using the "constructor" and "datatypes" tables of
 * two data sets: a primary one that must have both tables, and a secondary one whose tables may be
 * missing. All names and cell values are trimmed before they are compared. HasType checks every
 * matching constructor row in both sets for an "_IGNORE" type. StructureType and DescriptorType
 * stop at the first matching constructor row and look in the secondary set only if the primary set
 * has no match. They then gather attribute strings from the datatypes rows whose type equals that
 * row's type or descriptorType.
 */
using System;
using System.Collections;
using System.Data;

namespace EntryTool
{
	public class S_Search
	{
		/// <summary>
		/// Returns false as soon as any constructor row with this name, in either set, has type
		/// "_IGNORE". It returns true otherwise, including when no row matches the name at all.
		/// </summary>
		public static bool HasType( C_DataSet T_DATA_OBJ_DS, C_DataSet SUB_DS, string is_t_data_obj)
		{
			foreach(System.Data.DataRow dr in T_DATA_OBJ_DS.Tables["constructor"].Rows)
			{
				if(dr["T_DATA_OBJECT"].ToString().Trim() == is_t_data_obj)
				{
					if(dr["type"].ToString().Trim() == "_IGNORE")
					{
						return false;
					}
				}
			}

			if(SUB_DS.Tables.Contains("constructor"))
			{
				foreach(System.Data.DataRow dr in SUB_DS.Tables["constructor"].Rows)
				{
					if(dr["T_DATA_OBJECT"].ToString().Trim() == is_t_data_obj)
					{
						if(dr["type"].ToString().Trim() == "_IGNORE")
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		public static System.Collections.ArrayList StructureType( C_DataSet T_DATA_OBJ_DS, C_DataSet SUB_DS, string is_t_data_obj)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();

			// Only the first matching constructor row is used. Rows with empty attributes are
			// skipped, so a type "X" whose datatypes rows have the attributes "a", "" and "b"
			// gives the list ["a", "b"].
			foreach(System.Data.DataRow dr in T_DATA_OBJ_DS.Tables["constructor"].Rows)
			{
				if(dr["T_DATA_OBJECT"].ToString().Trim() == is_t_data_obj)
				{
					foreach(DataRow dr2 in T_DATA_OBJ_DS.Tables["datatypes"].Rows)
					{
						if(dr2["type"].ToString().Trim() == dr["type"].ToString().Trim())
						{
							if(dr2["attribute"].ToString().Trim() != string.Empty)
							{
								list.Add(dr2["attribute"].ToString().Trim());
							}
						}
					}
					return list;
				}
			}

			if(SUB_DS.Tables.Contains("constructor"))
			{
				foreach(System.Data.DataRow dr in SUB_DS.Tables["constructor"].Rows)
				{
					if(dr["T_DATA_OBJECT"].ToString().Trim() == is_t_data_obj)
					{
						foreach(DataRow dr2 in T_DATA_OBJ_DS.Tables["datatypes"].Rows)
						{
							if(dr2["type"].ToString().Trim() == dr["type"].ToString().Trim())
							{
								if(dr2["attribute"].ToString().Trim() != string.Empty)
								{
									list.Add(dr2["attribute"].ToString().Trim());
								}
							}
						}
						// The secondary datatypes table is searched only when the primary one
						// found nothing, so the two sources are never mixed in one result.
						if(list.Count == 0 && SUB_DS.Tables.Contains("datatypes"))
						{
							foreach(DataRow dr2 in SUB_DS.Tables["datatypes"].Rows)
							{
								if(dr2["type"].ToString().Trim() == dr["type"].ToString().Trim())
								{
									if(dr2["attribute"].ToString().Trim() != string.Empty)
									{
										list.Add(dr2["attribute"].ToString().Trim());
									}
								}
							}
						}
						return list;
					}
				}
			}

			return list;
		}

		public static System.Collections.ArrayList DescriptorType( C_DataSet T_DATA_OBJ_DS, C_DataSet SUB_DS, string is_t_data_obj)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();

			foreach(System.Data.DataRow dr in T_DATA_OBJ_DS.Tables["constructor"].Rows)
			{
				if(dr["T_DATA_OBJECT"].ToString().Trim() == is_t_data_obj)
				{
					// A descriptorType of "_IGNORE" gives an empty list. Unlike StructureType,
					// empty attributes are kept here, and each entry is written as "attribute
					// (basicType)", for example "len (int)".
					if(dr["descriptorType"].ToString().Trim() == "_IGNORE")
					{
						return list;
					}
					foreach(DataRow dr2 in T_DATA_OBJ_DS.Tables["datatypes"].Rows)
					{
						if(dr2["type"].ToString().Trim() == dr["descriptorType"].ToString().Trim())
						{
							list.Add(dr2["attribute"].ToString().Trim() + " (" + dr2["basicType"].ToString().Trim() + ")" );
						}
					}
					return list;
				}
			}

			if(SUB_DS.Tables.Contains("constructor"))
			{
				foreach(System.Data.DataRow dr in SUB_DS.Tables["constructor"].Rows)
				{
					if(dr["T_DATA_OBJECT"].ToString().Trim() == is_t_data_obj)
					{
						if(dr["descriptorType"].ToString().Trim() == "_IGNORE")
						{
							return list;
						}
						foreach(DataRow dr2 in T_DATA_OBJ_DS.Tables["datatypes"].Rows)
						{
							if(dr2["type"].ToString().Trim() == dr["descriptorType"].ToString().Trim())
							{
								list.Add(dr2["attribute"].ToString().Trim() + " (" + dr2["basicType"].ToString().Trim() + ")" );
							}
						}
						if(list.Count == 0 && SUB_DS.Tables.Contains("datatypes"))
						{
							foreach(DataRow dr2 in SUB_DS.Tables["datatypes"].Rows)
							{
								if(dr2["type"].ToString().Trim() == dr["descriptorType"].ToString().Trim())
								{
									list.Add(dr2["attribute"].ToString().Trim() + " (" + dr2["basicType"].ToString().Trim() + ")" );
								}
							}
						}
						// Stops at the first match, just as the primary branch returns there, so
						// later rows with the same name are ignored.
						break;
					}
				}
			}
			return list;
		}
	}
}
