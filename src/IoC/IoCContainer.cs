/*
 * A static facade forwards each call, arguments and the optional name unchanged, to one
 * UnityDI.Container shared by every caller. Types, singletons, ready instances and scene objects
 * are registered through it, and objects are then resolved or passed to BuildUp.
 */
using System;
using Lazy;


namespace IoC {
	public class IoCContainer {
		/// <summary>
		/// Static, so all callers work against the same container, reached through Force on every
		/// call.
		/// </summary>
		private static InstanciatorLazy<UnityDI.Container> container = new InstanciatorLazy<UnityDI.Container>();

		public static void RegisterType<T>(string name = null) where T : class, new()
		{
			container.Force.RegisterType<T>(name);
		}

		public static void RegisterType<TBase, TDerived>(string name = null) where TDerived : class, TBase, new()
		{
			container.Force.RegisterType<TBase, TDerived>(name);
		}

        public static void RegisterSingleton<T>(string name = null) where T : class, new()
        {
            container.Force.RegisterSingleton<T>(name);
        }

        public static void RegisterSingleton<TBase, TDerived>(string name = null) where TDerived : class, TBase, new()
        {
            container.Force.RegisterSingleton<TBase, TDerived>(name);
        }

        public static void RegisterInstance<T>(T obj, string name = null) where T : class
		{
			container.Force.RegisterInstance<T>(obj, name);
		}

		public static void RegisterInstance<TBase, TDerived>(TDerived obj, string name = null) where TDerived : class, TBase
		{
			container.Force.RegisterInstance<TBase, TDerived>(obj, name);
		}

		public static void RegisterSceneObject<T>(string path, string name = null) where T : class
		{
			container.Force.RegisterSceneObject<T>(path, name);
		}

		/// <summary>
		/// Unlike the register methods, T has no constraint here, so interfaces and value types can
		/// be requested.
		/// </summary>
		public static T Resolve<T>(string name = null)
		{
			return container.Force.Resolve<T>(name);
		}

		public static System.Object Resolve(Type type, string name = null)
		{
			return container.Force.Resolve(type, name);
		}

		public static void BuildUp(System.Object obj)
		{
			container.Force.BuildUp(obj);
		}
	}
}
