/*
 * Turns form and type names given as strings into live objects by reflection. CreateForm either
 * wraps the type named inside "WpfForm<...>" in a constructed WpfForm<T>, or qualifies the name
 * through GetClassName and builds it with CreateObject; both paths then set Program and a
 * translated Text from program.MenuName. Every name is resolved by GetTypeFromString, where the
 * text before the first dot selects both an assembly file in the startup folder and the namespace.
 * CreateObject tries the Autofac container IOC.diContainer first when it is set, then a
 * one-argument constructor matching param, then the parameterless constructor.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WebOrderModel;

namespace jalvoTra
{
	public class FormLoader
	{
	    public static string DefaultNameSpace = "jalvoTra";
		public static mdiChild CreateForm(MyjalvoTraSystem program, string FormName, params object[] param)
		{
			if(FormName.Contains("WpfForm<"))
			{
				// The generic argument is the text between the first "<" and the first ">", e.g.
				// "WpfForm<frmA>" gives "frmA".
				var start = FormName.IndexOf("<") + 1;
				var end = FormName.IndexOf(">");
				var wpfformname = FormName.Substring(start, end - start);
				if(!wpfformname.Contains("."))
				{
					// An unqualified name gets DefaultNameSpace, e.g. "Foo" becomes "jalvoTra.Foo".
					wpfformname = DefaultNameSpace + "." + wpfformname;
				}
				Type myType = GetTypeFromString(wpfformname);
				Type genericClass = typeof(WpfForm<>);
				Type constructedClass = genericClass.MakeGenericType(myType);
				// On this path param is not passed on; the WpfForm<T> instance is built with its
				// parameterless constructor.
				mdiChild obj = (mdiChild) Activator.CreateInstance(constructedClass);
				obj.Program = program;
				obj.Text = Translations.Translation.GetTranslation(program.MenuName);
				return obj;
			}
			FormName = GetClassName(FormName);
			mdiChild form = (mdiChild)FormLoader.CreateObject(FormName, param);
			form.Program = program;
			form.Text = Translations.Translation.GetTranslation(program.MenuName);
			return form;
		}

		/// <summary>
		/// True when the resolved type is the given type or derives from or implements it; a name
		/// that does not resolve yields a null type, for which IsAssignableFrom returns false.
		/// </summary>
		public static bool IsInheritsFrom(string FormName, Type type)
		{
			string longFormName = GetClassName(FormName);
			Type t = GetTypeFromString(longFormName);
			return type.IsAssignableFrom(t);
		}

		/// <summary>
		/// Returns a dotted name but does not guarantee that it resolves to a type.
		/// </summary>
		public static string GetClassName(string FormName)
		{
			if (!FormName.Contains("."))
			{
				FormName = jalvoTra.FormLoader.DefaultNameSpace + "." + FormName;
			}
			Type myType = FormLoader.GetTypeFromString(FormName);
			if(myType == null)
			{
				// Only has an effect when DefaultNameSpace has been changed from "jalvoTra"; the
				// name then falls back to the jalvoTra namespace.
				FormName = FormName.Replace(DefaultNameSpace,"jalvoTra");
			}
			return FormName;
		}

		private static Type GetTypeFromString(string assemblyname, string defaultNamespace, string controlname)
		{
			Assembly a = GetAssembly(assemblyname);
			// Type.GetType returns null when the assembly has no such type, so callers receive
			// null rather than an exception.
			return a.GetType($"{defaultNamespace}.{controlname}");
        }

		/// <summary>
		/// The .dll file takes precedence over an .exe of the same name; only the startup folder is
		/// searched.
		/// </summary>
		private static Assembly GetAssembly(string assemblyname)
		{
			string path = Path.Combine(Application.StartupPath, assemblyname + ".dll");
			Assembly a = null;
			if (File.Exists(path))
			{
				a = Assembly.LoadFile(path);
			}
			else
			{
				a = Assembly.LoadFile(Path.Combine(Application.StartupPath, assemblyname + ".exe"));
			}
			return a;
		}

		public static object CreateObject(Assembly loadedassembly,string classname)
		{
			// The namespace is taken from the assembly's file name, e.g. a CodeBase ending in
			// "jalvoTra.exe" gives "jalvoTra.classname".
			Type type = loadedassembly.GetType(Path.GetFileNameWithoutExtension(loadedassembly.CodeBase) + "." + classname);
			return Activator.CreateInstance(type);
		}
		public static object CreateObject(string typestring,params object[] param)
		{
			Type type = GetTypeFromString(typestring);
            // A type registered in the container wins; otherwise a constructor taking exactly the
            // container's own type receives the container itself.
            if (IOC.diContainer != null)
            {
                if (type != null)
                {
                    object obj = TryGetInstanceFromDiContainer(type);
                    if (obj != null)
                        return obj;
                    ConstructorInfo containerConstructor = type.GetConstructor(new Type[] { IOC.diContainer.GetType() });
                    if (containerConstructor != null)
                        return Activator.CreateInstance(type, new object[] { IOC.diContainer });
                }
                    
            }
            // Only a single argument is considered, and it is used only if the type has a
            // constructor accepting that argument's runtime type.
            if (param != null && param.Length == 1)
			{
				ConstructorInfo cinfo = type.GetConstructor(new Type[] { param[0].GetType() });
				if (cinfo != null)
					return Activator.CreateInstance(type, param);
			}
			return Activator.CreateInstance(type);
		}

        /// <summary>
        /// Calls Autofac's IsRegistered and Resolve extension methods through reflection with
        /// (IComponentContext, Type) arguments; any exception along the way is swallowed and
        /// reported as null.
        /// </summary>
        public static object TryGetInstanceFromDiContainer(Type type)
        {
            try
            {
                if (IOC.diContainer == null)
                    return null;
                if (type == null)
                    return null;
                bool exist = (bool)typeof(Autofac.ResolutionExtensions).GetMethod("IsRegistered", 
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, 
                        null, 
                        new System.Type[] { typeof(Autofac.IComponentContext), typeof(System.Type) }, 
                        null)
                    .Invoke(IOC.diContainer, new object[]{ IOC.diContainer, type });
                if (!exist)
                    return null;

                return typeof(Autofac.ResolutionExtensions).GetMethod("Resolve", 
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, 
                        null, 
                        new System.Type[] { typeof(Autofac.IComponentContext), typeof(System.Type) }, 
                        null)
                    .Invoke(IOC.diContainer, new object[]{ IOC.diContainer, type });
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Type GetTypeFromString(string typename)
		{
			// The text before the first dot is both the assembly file name and the namespace, e.g.
			// "jalvoTra.frmX" is looked up as jalvoTra.frmX in jalvoTra.dll or jalvoTra.exe.
			string assemblyname = typename.Substring(0, typename.IndexOf("."));
			string defaultnamespace = typename.Substring(0, typename.IndexOf("."));
			// Types in the "ipoffice" namespace are loaded from an assembly file named
			// "ipofficeCore".
			if(assemblyname == "ipoffice")
			{
				assemblyname += "Core";
			}
			// Everything after the first dot is kept, so "a.b.C" resolves as namespace "a" plus
			// "b.C", which is still "a.b.C".
			string controlname = typename.Substring(typename.IndexOf(".") + 1);
			return GetTypeFromString(assemblyname, defaultnamespace, controlname);
		}


	}
}
