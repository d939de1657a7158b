// Stand-in for IIOP.NET's client channel (Ch.Elca.Iiop.IiopClientChannel), which can't be had
// here: it carries the calls to an iiop://host:port/name address over .NET Remoting's TCP
// channel, to the stand-in backend (SpaceTimeServer) listening at tcp://host:port/name.
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;

namespace Ch.Elca.Iiop
{
	public class IiopClientChannel : IChannelSender
	{
		private TcpClientChannel tcp = new TcpClientChannel();

		public string ChannelName
		{get {return "";}}
		public int ChannelPriority
		{get {return 0;}}

		public string Parse(string url, out string objectURI)
		{
			objectURI = null;
			return url != null && url.StartsWith("iiop://") ? this.tcp.Parse(toTcp(url), out objectURI) : null;
		}

		public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
		{
			objectURI = null;
			if(url == null || !url.StartsWith("iiop://")) return null;
			string tcpUrl = toTcp(url);
			return new UriSink(tcpUrl, this.tcp.CreateMessageSink(tcpUrl, null, out objectURI));
		}

		private static string toTcp(string url)
		{
			return "tcp" + url.Substring(4);
		}

		// the TCP sinks send each message to its __Uri, which must be the tcp:// address
		private class UriSink : IMessageSink
		{
			private string url;
			private IMessageSink next;

			public UriSink(string url, IMessageSink next)
			{
				this.url = url;
				this.next = next;
			}

			public IMessageSink NextSink
			{get {return this.next;}}

			public IMessage SyncProcessMessage(IMessage msg)
			{
				msg.Properties["__Uri"] = this.url;
				return this.next.SyncProcessMessage(msg);
			}

			public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
			{
				msg.Properties["__Uri"] = this.url;
				return this.next.AsyncProcessMessage(msg, replySink);
			}
		}
	}
}
