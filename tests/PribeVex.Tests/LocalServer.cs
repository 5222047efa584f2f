/*
 * Serves one fixed UTF-8 body over HTTP on the loopback address and counts the requests it
 * answers. The constructor picks a port with FreePort, starts an HttpListener on it and queues the
 * first asynchronous accept. OnRequest queues the next accept before answering, so each request
 * keeps the listener accepting. Dispose closes the listener, and the catch in OnRequest then ends
 * the callback chain.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PribeVex.Tests
{
	/// <summary>Serves one text on 127.0.0.1 at a free port and counts the requests.</summary>
	public sealed class LocalServer : IDisposable
	{
		private readonly HttpListener m_Listener = new HttpListener();
		private readonly byte[] m_Body;
		private int m_Requests;

		public LocalServer(string sBody)
		{
			m_Body = Encoding.UTF8.GetBytes(sBody);
			Url = "http://127.0.0.1:" + FreePort() + "/";
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			m_Listener.BeginGetContext(OnRequest, null);
		}

		public string Url { get; private set; }

		public int Requests { get { return m_Requests; } }

		/// <summary>A port that nothing listens on once this returns.</summary>
		public static int FreePort()
		{
			// Port 0 lets the operating system pick any unused loopback port.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int iPort = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return iPort;
		}

		private void OnRequest(IAsyncResult ar)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = m_Listener.EndGetContext(ar);
				// The next accept is queued before this response is written, so a second request
				// can be taken while this one is served.
				m_Listener.BeginGetContext(OnRequest, null);
			}
			catch (Exception)
			{
				return;
			}
			// Callbacks can run on several thread pool threads at once, so the count is raised
			// atomically.
			Interlocked.Increment(ref m_Requests);
			ctx.Response.ContentType = "text/xml";
			ctx.Response.OutputStream.Write(m_Body, 0, m_Body.Length);
			ctx.Response.Close();
		}

		public void Dispose()
		{
			m_Listener.Close();
		}
	}
}
