/*
 * Holds the five string settings of an RSS cloud element, port included as text, all set to empty
 * strings by the constructor so none is null.
 */
using System;

namespace PribeVex.Net.RSS
{
	[Serializable]
	public class RSSCloud
	{
		private string domain;
		private string port;
		private string path;
		private string regProc;
		private string protocol;

		public string Domain
		{
			get{return(domain);}
			set{domain=value;}
		}
		public string Port
		{
			get{return(port);}
			set{port=value;}
		}
		public string Path
		{
			get{return(path);}
			set{path=value;}
		}
		public string RegisterProcedure
		{
			get{return(regProc);}
			set{regProc=value;}
		}
		public string Protocol
		{
			get{return(protocol);}
			set{protocol=value;}
		}
		public RSSCloud()
		{
			Domain="";
			Port="";
			Path="";
			RegisterProcedure="";
			Protocol="";
		}
	}
}
