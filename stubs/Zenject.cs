// Stand-in for the Zenject injection framework, written from this project's calls: bindings by type
// and id, constructor, field, property and method injection, installers and factories.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
	/// <summary>
	/// Zenject's attribute also allows constructors and parameters. This stub limits it to fields,
	/// properties and methods.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public class InjectAttribute : Attribute
	{
		public object Id { get; set; }
	}

	public class Binding
	{
		internal Type contractType;
		internal Type concreteType;
		internal object id;
		internal object instance;
		internal bool isSingle;

		public Binding To<TConcrete> ()
		{
			concreteType = typeof(TConcrete);
			return this;
		}

		public Binding FromInstance (object newInstance)
		{
			instance = newInstance;
			return this;
		}

		public Binding WithId (object newId)
		{
			id = newId;
			return this;
		}

		public Binding AsSingle ()
		{
			isSingle = true;
			return this;
		}
	}

	public class DiContainer
	{
		private const BindingFlags MEMBERS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private readonly List<Binding> _bindings = new List<Binding>();

		public DiContainer ()
		{
			Bind<DiContainer>().FromInstance(this);
		}

		/// <summary>Without To, FromInstance or AsSingle, each resolve makes a new T.</summary>
		public Binding Bind<T> ()
		{
			var binding = new Binding { contractType = typeof(T), concreteType = typeof(T) };
			_bindings.Add(binding);
			return binding;
		}

		public T Resolve<T> ()
		{
			return (T)Resolve(typeof(T), null);
		}

		private object Resolve (Type type, object id)
		{
			// When several bindings match, the last one added wins. Zenject throws when a single
			// resolve finds more than one match.
			var binding = _bindings.LastOrDefault(b => b.contractType == type && Equals(b.id, id));
			if (binding == null)
			{
				throw new InvalidOperationException("Zenject: nothing is bound to " + type + (id == null ? "" : " with id " + id));
			}
			if (binding.instance != null)
			{
				return binding.instance;
			}
			var constructor = binding.concreteType.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
			var created = constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType, null)).ToArray());
			Inject(created);
			if (binding.isSingle)
			{
				binding.instance = created;
			}
			return created;
		}

		/// <summary>Fills the [Inject] fields and properties of every class from the base down, then calls
		/// the [Inject] methods.</summary>
		public void Inject (object target)
		{
			var types = new List<Type>();
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				types.Insert(0, type);
			}
			foreach (var type in types)
			{
				foreach (var field in type.GetFields(MEMBERS).Where(f => f.IsDefined(typeof(InjectAttribute))))
				{
					field.SetValue(target, Resolve(field.FieldType, field.GetCustomAttribute<InjectAttribute>().Id));
				}
				foreach (var property in type.GetProperties(MEMBERS).Where(p => p.IsDefined(typeof(InjectAttribute))))
				{
					property.SetValue(target, Resolve(property.PropertyType, property.GetCustomAttribute<InjectAttribute>().Id));
				}
			}
			foreach (var method in types.SelectMany(t => t.GetMethods(MEMBERS)).Where(m => m.IsDefined(typeof(InjectAttribute))))
			{
				method.Invoke(target, method.GetParameters().Select(p => Resolve(p.ParameterType, null)).ToArray());
			}
		}
	}

	public abstract class MonoInstaller : UnityEngine.MonoBehaviour
	{
		[Inject]
		protected DiContainer Container { get; private set; }

		public abstract void InstallBindings ();
	}

	public class Factory<T>
	{
		[Inject]
		private DiContainer _container;

		public T Create ()
		{
			return _container.Resolve<T>();
		}
	}
}
