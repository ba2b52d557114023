// Stands in for UnityDI.Container, the UnityDI library's dependency-injection container behind IoC.IoCContainer.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityDI.Finders;
using UnityDI.Providers;
using UnityEngine;

namespace UnityDI
{
	public class Container
	{
		private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private readonly Dictionary<Tuple<Type, string>, IProviderWrapper> providers = new Dictionary<Tuple<Type, string>, IProviderWrapper>();

		private readonly IGameObjectFinder gameObjectFinder = new SceneGameObjectFinder();

		public void RegisterType<T>(string name = null) where T : class, new()
		{
			RegisterType<T, T>(name);
		}

		public void RegisterType<TBase, TDerived>(string name = null) where TDerived : class, TBase, new()
		{
			register<TBase, TDerived>(new NewObjectProvider<TDerived>(), name);
		}

		public void RegisterSingleton<T>(string name = null) where T : class, new()
		{
			RegisterSingleton<T, T>(name);
		}

		public void RegisterSingleton<TBase, TDerived>(string name = null) where TDerived : class, TBase, new()
		{
			register<TBase, TDerived>(new SingletonProvider<TDerived>(), name);
		}

		public void RegisterInstance<T>(T obj, string name = null) where T : class
		{
			RegisterInstance<T, T>(obj, name);
		}

		public void RegisterInstance<TBase, TDerived>(TDerived obj, string name = null) where TDerived : class, TBase
		{
			register<TBase, TDerived>(new InstanceProvider<TDerived>(obj), name);
		}

		public void RegisterSceneObject<T>(string path, string name = null) where T : class
		{
			register<T, T>(new SceneObjectProvider<T>(gameObjectFinder, path), name);
		}

		public T Resolve<T>(string name = null)
		{
			return (T)Resolve(typeof(T), name);
		}

		public object Resolve(Type type, string name = null)
		{
			IProviderWrapper provider;
			if (!providers.TryGetValue(Tuple.Create(type, name), out provider)) {
				throw new ContainerException("Nothing is registered for " + type + (name == null ? "" : " named \"" + name + "\""));
			}
			return provider.GetObject(this);
		}

		public void BuildUp(object obj)
		{
			for (Type type = obj.GetType(); type != null; type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(InstanceMembers)) {
					DependencyAttribute dependency = field.GetCustomAttribute<DependencyAttribute>();
					if (dependency != null) {
						field.SetValue(obj, Resolve(field.FieldType, dependency.Name));
					}
				}
				foreach (PropertyInfo property in type.GetProperties(InstanceMembers)) {
					DependencyAttribute dependency = property.GetCustomAttribute<DependencyAttribute>();
					if (dependency != null) {
						property.SetValue(obj, Resolve(property.PropertyType, dependency.Name));
					}
				}
			}
			IDependent dependent = obj as IDependent;
			if (dependent != null) {
				dependent.OnInjected();
			}
		}

		private void register<TBase, TDerived>(IObjectProvider<TDerived> provider, string name) where TDerived : class, TBase
		{
			providers[Tuple.Create(typeof(TBase), name)] = new ProviderWrapper<TDerived>(provider);
		}

		private class ProviderWrapper<T> : IProviderWrapper where T : class
		{
			private readonly IObjectProvider<T> provider;

			public ProviderWrapper(IObjectProvider<T> provider)
			{
				this.provider = provider;
			}

			public object GetObject(Container container)
			{
				return provider.GetObject(container);
			}
		}

		private class NewObjectProvider<T> : IObjectProvider<T> where T : class, new()
		{
			public T GetObject(Container container)
			{
				T obj = new T();
				container.BuildUp(obj);
				return obj;
			}
		}

		private class SingletonProvider<T> : IObjectProvider<T> where T : class, new()
		{
			private T obj;

			public T GetObject(Container container)
			{
				if (obj == null) {
					obj = new T();
					container.BuildUp(obj);
				}
				return obj;
			}
		}

		private class InstanceProvider<T> : IObjectProvider<T> where T : class
		{
			private readonly T obj;

			public InstanceProvider(T obj)
			{
				this.obj = obj;
			}

			public T GetObject(Container container)
			{
				return obj;
			}
		}

		private class SceneObjectProvider<T> : IObjectProvider<T> where T : class
		{
			private readonly IGameObjectFinder finder;

			private readonly string path;

			public SceneObjectProvider(IGameObjectFinder finder, string path)
			{
				this.finder = finder;
				this.path = path;
			}

			public T GetObject(Container container)
			{
				GameObject gameObject = finder.Find(path);
				if (gameObject == null) {
					throw new ContainerException("No scene object at " + path);
				}
				if (typeof(T) == typeof(GameObject)) {
					return gameObject as T;
				}
				T component = gameObject.GetComponent<T>();
				if (component == null) {
					throw new ContainerException("No " + typeof(T) + " on the scene object at " + path);
				}
				return component;
			}
		}

		private class SceneGameObjectFinder : IGameObjectFinder
		{
			public GameObject Find(string path)
			{
				return GameObject.Find(path);
			}
		}
	}
}
