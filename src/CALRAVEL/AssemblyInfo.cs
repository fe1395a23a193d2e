using System;
using System.Reflection;

namespace CALRAVEL
{
    public static class AssemblyInfo
    {
        static AssemblyInfo()
        {
            m_assembly = Assembly.GetEntryAssembly();
        }

        public static void Configure(Assembly assembly)
        {
            m_assembly = assembly;
        }

        public static T GetCustomAttribute<T>() where T : Attribute
        {
            object[] attributes = m_assembly.GetCustomAttributes(typeof(T), false);
            if (attributes.Length > 0) return (T)attributes[0];
            else return default(T);
        }

        public static string GetCustomAttribute<T>(Func<T, string> getProperty) where T : Attribute
        {
            T attribute = GetCustomAttribute<T>();
            if (attribute != null) return getProperty(attribute);
            else return null;
        }

        public static int GetCustomAttribute<T>(Func<T, int> getProperty) where T : Attribute
        {
            T attribute = GetCustomAttribute<T>();
            if (attribute != null) return getProperty(attribute);
            else return 0;
        }

        public static Version Version
        {
            get
            {
                return m_assembly.GetName().Version;
            }
        }

        public static string Title
        {
            get
            {
                return GetCustomAttribute<AssemblyTitleAttribute>(a => a.Title);
            }
        }

        public static string Description
        {
            get
            {
                return GetCustomAttribute<AssemblyDescriptionAttribute>(a => a.Description);
            }
        }

        public static string Product
        {
            get
            {
                return GetCustomAttribute<AssemblyProductAttribute>(a => a.Product);
            }
        }

        public static string Copyright
        {
            get
            {
                return GetCustomAttribute<AssemblyCopyrightAttribute>(a => a.Copyright);
            }
        }

        public static string Company
        {
            get
            {
                return GetCustomAttribute<AssemblyCompanyAttribute>(a => a.Company);
            }
        }

        public static string InformationalVersion
        {
            get
            {
                return GetCustomAttribute<AssemblyInformationalVersionAttribute>(a => a.InformationalVersion);
            }
        }

        public static string Location
        {
            get
            {
                return m_assembly.Location;
            }
        }

        private static Assembly m_assembly;
    }
}
