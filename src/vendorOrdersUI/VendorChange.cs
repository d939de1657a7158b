/*
 * Stores one proposed vendor change: its kind, vendor, room, item, quantity change, cost, score,
 * event date, time, duration, event id and URL. Every value is set once by the constructor and
 * read through getter-only properties, and ordering uses the score alone.
 */
using System;


namespace vendorOrdersUI
{
	public enum ChangeType {add, delete, modify};
	public class VendorChange: IComparable
	{
		private ChangeType type;
		private string vendor, room, item;
		private int change, cost;
        private double score;
		private string startDate, startTime;
		private int duration;
		private string eventId;    
		private string url;
        
		public ChangeType Type
		{get {return type;}}
		public string Vendor
		{get {return vendor;}}
		public string Room
		{get {return room;}}
		public string Item
		{get {return item;}}
		public int Change
		{get {return change;} }
		public int Cost
		{get {return cost;}}
		public double Score
		{get {return score;}}
        public string StartTime
        { get { return startTime; } }
        public string StartDate
        { get { return startDate; } }
        public int Duration
        { get { return duration; } }
        public string EventID
        { get { return eventId; } }
        public string URL
        { get { return url; } }
        public int CompareTo(Object o)
		{
			// An exact type match is required, so a subclass instance or any other object compares
			// as equal (0).
			if(o.GetType()==typeof(VendorChange))
			{
				VendorChange vo=(VendorChange)o;
				// Ascending order: a score of 0.2 sorts before 0.7.
				return score.CompareTo(vo.score);
			}
			else return 0;
		}

		/// <summary>
		/// Arguments are stored in field order without any checks.
		/// </summary>
		public VendorChange(ChangeType ct,string v, string r, string i, int c, int co,double sc, 
			string sd, string st, int d, string ei, string u)
		{
			type=ct;
			vendor=v;
			room=r;
			item=i;
			change=c;
			cost=co;
			score=sc;
			startDate=sd;
			startTime=st;
			duration=d;
			eventId=ei;
			url=u;

		}
	}
}
