// Stand-in for the SpaceTime scheduling backend, which can't be had here: serves a
// SpaceTimeDataAdapter, read from the XML file named on the command line, at
// tcp://127.0.0.1:8087/SpaceTimeDataModel until it is stopped.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Xml.Serialization;
using SpaceTime.DataModel;

namespace SpaceTimeServer
{
	public class Program
	{
		static void Main(string[] args)
		{
			SpaceTimeDataAdapter adapter;
			using(StreamReader file = new StreamReader(args[0]))
				adapter = (SpaceTimeDataAdapter)new XmlSerializer(typeof(SpaceTimeDataAdapter)).Deserialize(file);
			Hashtable props = new Hashtable();
			props["port"] = 8087;
			props["bindTo"] = "127.0.0.1";
			ChannelServices.RegisterChannel(new TcpServerChannel(props, null), false);
			RemotingServices.Marshal(adapter, "SpaceTimeDataModel");
			Console.WriteLine("SpaceTime backend serving " + args[0] + " at tcp://127.0.0.1:8087/SpaceTimeDataModel");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
