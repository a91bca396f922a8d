// STAND-IN for the remoting client layer: a .NET Remoting proxy for a tcp:// address.
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace UBS.Common.RemotingLayer
{
    public static class ChannelFactory
    {
        static readonly object _lock = new object();

        public static T CreateChannel<T>(string url)
        {
            lock (_lock)
            {
                if (ChannelServices.GetChannel("tcp") == null)
                    ChannelServices.RegisterChannel(new TcpChannel(), false);
            }
            return (T)Activator.GetObject(typeof(T), url);
        }
    }
}
