// Stand-in for the data model of the SpaceTime scheduling backend (SpaceTime.DataModel), which
// can't be had here: the members vendorOrdersUI calls, and the public fields that the stand-in
// backend (SpaceTimeServer) reads from its XML file. The adapter is served by reference; all
// that it hands out travels by value.
using System;
using System.Xml.Serialization;
using SpaceTime.DataModel.VendorOrders;

namespace SpaceTime.DataModel
{
	public class SpaceTimeDataAdapter : MarshalByRefObject
	{
		public Parameters Parameters = new Parameters();
		public NodeList Rooms = new NodeList();
		public Node[] Events = new Node[0];
		public OrdersManager Orders = new OrdersManager();
		public VendorsManager Vendors = new VendorsManager();

		public NodeList GetRooms()
		{
			return this.Rooms;
		}

		public OrdersManager GetOrdersManager()
		{
			return this.Orders;
		}

		public Parameters GetParameters()
		{
			return this.Parameters;
		}

		public VendorsManager GetVendorsManager()
		{
			return this.Vendors;
		}

		public Node GetNodeById(int id)
		{
			foreach(Node n in this.Rooms.Nodes) if(n.Id == id) return n;
			foreach(Node n in this.Events) if(n.Id == id) return n;
			return null;
		}

		// served until the backend stops
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	[Serializable]
	public class Parameters
	{
		[XmlAttribute] public string vendorUrl;
	}

	[Serializable]
	public class Node
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string DisplayName;

		public string GetDisplayName()
		{
			return this.DisplayName;
		}
	}

	[Serializable]
	public class NodeList
	{
		[XmlElement("Node")] public Node[] Nodes = new Node[0];

		public int Count()
		{
			return this.Nodes.Length;
		}
	}
}

namespace SpaceTime.DataModel.VendorOrders
{
	[Serializable]
	public class Order
	{
		[XmlAttribute] public int VendorId, ItemId, RoomId, EventId, Count, Cost, Duration;
		[XmlAttribute] public long StartTime;
		[XmlAttribute] public string URL;
	}

	[Serializable]
	public class OrderChange
	{
		[XmlAttribute] public double Utility;
		public Order OldOrder, NewOrder;

		public Order GetOldOrder()
		{
			return this.OldOrder;
		}

		public Order GetNewOrder()
		{
			return this.NewOrder;
		}
	}

	[Serializable]
	public class OrdersManager
	{
		public OrderChange[] Cancellations = new OrderChange[0];
		public OrderChange[] Modifications = new OrderChange[0];
		public OrderChange[] Placements = new OrderChange[0];

		public int CancellationsCount()
		{
			return this.Cancellations.Length;
		}

		public OrderChange CancellationAt(int i)
		{
			return this.Cancellations[i];
		}

		public int ModificationsCount()
		{
			return this.Modifications.Length;
		}

		public OrderChange ModificationAt(int i)
		{
			return this.Modifications[i];
		}

		public int PlacementsCount()
		{
			return this.Placements.Length;
		}

		public OrderChange PlacementAt(int i)
		{
			return this.Placements[i];
		}
	}

	[Serializable]
	public class Vendor
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Label;
	}

	[Serializable]
	public class ResourceItem
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
	}

	[Serializable]
	public class VendorsManager
	{
		[XmlElement("Vendor")] public Vendor[] Vendors = new Vendor[0];
		[XmlElement("ResourceItem")] public ResourceItem[] Items = new ResourceItem[0];

		public Vendor GetVendor(int id)
		{
			foreach(Vendor v in this.Vendors) if(v.Id == id) return v;
			return null;
		}

		public ResourceItem GetResourceItem(int id)
		{
			foreach(ResourceItem r in this.Items) if(r.Id == id) return r;
			return null;
		}
	}
}
