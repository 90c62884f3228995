/*
 * Holds records as plain data classes derived from EntityObject, with properties only and no logic
 * of their own. Every string property starts as empty text rather than null, while the DateTime
 * and int properties keep their type defaults. PNMSGTMEntity carries the three codes that
 * ZUPRGHDMEntity, ZNRTCDTMEntity and PNTPCDMEntity each pair with a name.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	// Panel message setting of a program: UID_CODE + ACCESS_RT_CODE -> PN_TP_CODE.
	public class PNMSGTMEntity : EntityObject
	{
		public string UID_CODE { get; set; } = "";
		public string ACCESS_RT_CODE { get; set; } = "";
		public string PN_TP_CODE { get; set; } = "";
		/// <summary>
		/// ZADD_DATE and ZCHG_DATE have no initializer, so a new entity holds DateTime.MinValue in
		/// both until they are set.
		/// </summary>
		public DateTime ZADD_DATE { get; set; }
		public string ZADD_USER { get; set; } = "";
		public DateTime ZCHG_DATE { get; set; }
		public string ZCHG_USER { get; set; } = "";
		public string ZSECURITY_CODE1 { get; set; } = "";
		public string ZSECURITY_CODE2 { get; set; } = "";
		public string ZSECURITY_CODE3 { get; set; } = "";
		public string ZSECURITY_CODE4 { get; set; } = "";
		public string ZSECURITY_CODE5 { get; set; } = "";
		public string ZSECURITY_CODE6 { get; set; } = "";
		public int ZSECURITY_RIGHT { get; set; }
	}

	// Program
	public class ZUPRGHDMEntity : EntityObject
	{
		public string UID_CODE { get; set; } = "";
		public string ABBR_NAME { get; set; } = "";
	}

	// Access right
	public class ZNRTCDTMEntity : EntityObject
	{
		public string ACCESS_RT_CODE { get; set; } = "";
		public string ACCESS_RT_NAME01 { get; set; } = "";
	}

	// Panel type
	public class PNTPCDMEntity : EntityObject
	{
		public string PN_TP_CODE { get; set; } = "";
		public string PN_TP_NAME01 { get; set; } = "";
	}
}
