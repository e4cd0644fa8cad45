// Stand-in for Unity.Configuration's UnityConfigurationSection (the XML configuration of the Unity
// container), which is not served for Unity 5.11.10. It reads
//   <unity>
//     <container>                        (the default container; others carry name="...")
//       <register type="Namespace.IFoo, Assembly" mapTo="Namespace.Foo, Assembly" />
//     </container>
//   </unity>
// and registers each type mapping into a Unity container.
using System;
using System.Configuration;
using Unity;

namespace Microsoft.Practices.Unity.Configuration
{
	public class UnityConfigurationSection : ConfigurationSection
	{
		[ConfigurationProperty("", IsDefaultCollection = true)]
		public ContainerElementCollection Containers
		{
			get { return (ContainerElementCollection)base[""]; }
		}

		/// <summary>
		/// Registers the types of the default (unnamed) container.
		/// </summary>
		public IUnityContainer Configure(IUnityContainer container)
		{
			return Configure(container, string.Empty);
		}

		/// <summary>
		/// Registers the types of the container of that name.
		/// </summary>
		public IUnityContainer Configure(IUnityContainer container, string configuredContainerName)
		{
			ContainerElement element = Containers[configuredContainerName ?? string.Empty];
			if (element == null)
			{
				throw new ArgumentException(string.Format(
					"No container named '{0}' in the Unity configuration section.", configuredContainerName),
					"configuredContainerName");
			}
			foreach (RegisterElement registration in element.Registrations)
			{
				Type from = Type.GetType(registration.TypeName, true);
				Type to = string.IsNullOrEmpty(registration.MapToName) ? from : Type.GetType(registration.MapToName, true);
				// Each registration goes in with no name and no lifetime manager, and its type
				// names are resolved by Type.GetType alone, so a type outside mscorlib and the
				// calling assembly needs its assembly-qualified name; Unity's own section also
				// reads name, lifetime and injection settings and resolves aliases and namespace
				// and assembly elements.
				container.RegisterType(from, to, null, null);
			}
			return container;
		}
	}

	public class ContainerElementCollection : ConfigurationElementCollection
	{
		public override ConfigurationElementCollectionType CollectionType
		{
			get { return ConfigurationElementCollectionType.BasicMap; }
		}

		protected override string ElementName
		{
			get { return "container"; }
		}

		public new ContainerElement this[string name]
		{
			get { return (ContainerElement)BaseGet(name); }
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new ContainerElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((ContainerElement)element).Name;
		}
	}

	public class ContainerElement : ConfigurationElement
	{
		[ConfigurationProperty("name", DefaultValue = "", IsKey = true)]
		public string Name
		{
			get { return (string)base["name"]; }
		}

		[ConfigurationProperty("", IsDefaultCollection = true)]
		public RegisterElementCollection Registrations
		{
			get { return (RegisterElementCollection)base[""]; }
		}
	}

	public class RegisterElementCollection : ConfigurationElementCollection
	{
		public override ConfigurationElementCollectionType CollectionType
		{
			get { return ConfigurationElementCollectionType.BasicMap; }
		}

		protected override string ElementName
		{
			get { return "register"; }
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new RegisterElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((RegisterElement)element).TypeName;
		}
	}

	public class RegisterElement : ConfigurationElement
	{
		[ConfigurationProperty("type", IsRequired = true, IsKey = true)]
		public string TypeName
		{
			get { return (string)base["type"]; }
		}

		[ConfigurationProperty("mapTo", DefaultValue = "")]
		public string MapToName
		{
			get { return (string)base["mapTo"]; }
		}
	}
}
