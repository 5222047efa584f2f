// Stand-in for WMI (Windows Management Instrumentation): System.Management's classes with only the
// members that PribeVex.Management calls. The values come from this machine, through Win32Provider.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
	/// <summary>Options of a ManagementObject; the stand-in has none to set.</summary>
	public class ObjectGetOptions
	{
	}

	/// <summary>Connection options of a scope.</summary>
	public class ConnectionOptions
	{
		private bool m_EnablePrivileges;

		public bool EnablePrivileges{get{return m_EnablePrivileges;}set{m_EnablePrivileges = value;}}
	}

	/// <summary>The namespace a class is read from, always this machine's root\cimv2.</summary>
	public class ManagementScope
	{
		private ConnectionOptions m_Options = new ConnectionOptions();

		public ConnectionOptions Options{get{return m_Options;}}
	}

	/// <summary>One WMI instance, bound by a path such as "Win32_LogicalDisk.DeviceID='C:'".</summary>
	public class ManagementObject : IDisposable
	{
		private string m_ClassName;
		private string m_KeyValue;
		private Dictionary<string, object> m_Properties;

		public ManagementObject(string path) : this(path, null)
		{
		}

		public ManagementObject(string path, ObjectGetOptions options)
		{
			int iDot = path.IndexOf('.');
			m_ClassName = iDot < 0 ? path : path.Substring(0, iDot);
			if (iDot >= 0)
				m_KeyValue = path.Substring(path.IndexOf('=', iDot) + 1).Trim('\'', '"');
		}

		internal ManagementObject(Dictionary<string, object> properties, string className)
		{
			m_ClassName = className;
			m_Properties = properties;
			m_KeyValue = (string)properties[Win32Provider.KeyOf(className)];
		}

		/// <summary>Reads the instance from the machine; a key that matches none throws, as WMI does.</summary>
		public void Get()
		{
			string sKey = Win32Provider.KeyOf(m_ClassName);
			foreach (Dictionary<string, object> instance in Win32Provider.GetInstances(m_ClassName))
			{
				if (string.Equals((string)instance[sKey], m_KeyValue, StringComparison.OrdinalIgnoreCase))
				{
					m_Properties = instance;
					return;
				}
			}
			throw new Exception("Not found");
		}

		public object this[string propertyName]
		{
			get
			{
				CheckProperty(propertyName);
				return m_Properties[propertyName];
			}
		}

		public void SetPropertyValue(string propertyName, object propertyValue)
		{
			CheckProperty(propertyName);
			m_Properties[propertyName] = propertyValue;
		}

		/// <summary>Reads the instance when it is not read yet; a property the class lacks throws, as WMI does.</summary>
		private void CheckProperty(string propertyName)
		{
			if (m_Properties == null)
				Get();
			if (!m_Properties.ContainsKey(propertyName))
				throw new Exception("Not found");
		}

		/// <summary>Writes the changed values back; see Win32Provider.Put.</summary>
		public void Put()
		{
			Win32Provider.Put(m_ClassName, m_Properties);
		}

		public void Dispose()
		{
			m_Properties = null;
		}
	}

	/// <summary>The instances of a class, in the order the machine gives them.</summary>
	public class ManagementObjectCollection : IEnumerable, IDisposable
	{
		private ArrayList m_Objects = new ArrayList();

		internal void Add(ManagementObject mo)
		{
			m_Objects.Add(mo);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Objects.GetEnumerator();
		}

		public void Dispose()
		{
			m_Objects = null;
		}
	}

	/// <summary>A WMI class such as "Win32_OperatingSystem".</summary>
	public class ManagementClass : IDisposable
	{
		private string m_ClassName;
		private ManagementScope m_Scope = new ManagementScope();

		public ManagementClass(string path)
		{
			m_ClassName = path;
		}

		public ManagementScope Scope{get{return m_Scope;}}

		public ManagementObjectCollection GetInstances()
		{
			ManagementObjectCollection instances = new ManagementObjectCollection();
			foreach (Dictionary<string, object> properties in Win32Provider.GetInstances(m_ClassName))
				instances.Add(new ManagementObject(properties, m_ClassName));
			return instances;
		}

		public void Dispose()
		{
		}
	}
}
