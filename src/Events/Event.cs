/*
 * Three event types hold a multicast delegate taking zero, one or two arguments. Listeners are
 * added and removed with the + and - operators, run with fire, and dropped with cleanAllListeners.
 * Each operator changes the event it is given and returns that same object, so ev += handler keeps
 * the reference.
 */
using System;
using System.Runtime.InteropServices;

namespace Events
{
    public class Event
    {
        private event Action listeners;
        public void fire()
        {
            // With no listeners the delegate is null, and invoking it would throw; listeners run
            // in the order they were added.
            if (listeners != null)
            {
                listeners();
            }
        }
        public void cleanAllListeners()
        {
            if (listeners != null)
            {
                // The invocation list is copied to an array first, then each single delegate is
                // removed, duplicates included, until the field is null again.
                Delegate[] arr = listeners.GetInvocationList();
                foreach (Action action in arr)
                {
                    listeners -= action;
                }
            }
        }

		public static Event operator +(Event ev, Action listener) {
			ev.listeners += listener;
			return ev;
		}

		/// <summary>
		/// Removing a listener that was never added leaves the event unchanged; if it was added
		/// twice, only the last copy goes.
		/// </summary>
		public static Event operator -(Event ev, Action listener) {
			ev.listeners -= listener;
			return ev;
		}
    }

    public class Event<T>
    {
        private event Action<T> listeners;
        /// <summary>
        /// The Optional attributes let callers omit the argument.
        /// </summary>
        public void fire([Optional]T arg)
        {
            if (listeners != null)
            {
                listeners(arg);
            }
        }
        public void cleanAllListeners()
        {
            if (listeners != null)
            {
                Delegate[] arr = listeners.GetInvocationList();
                foreach (Action<T> action in arr)
                {
                    listeners -= action;
                }
            }
        }

		public static Event<T> operator +(Event<T> ev, Action<T> listener) {
			ev.listeners += listener;
			return ev;
		}

		public static Event<T> operator -(Event<T> ev, Action<T> listener) {
			ev.listeners -= listener;
			return ev;
		}
    }

    public class Event<T0, T1>
    {
        private event Action<T0, T1> listeners;
        public void fire([Optional]T0 arg0, [Optional]T1 arg1)
        {
            if (listeners != null)
            {
                listeners(arg0, arg1);
            }
        }
        public void cleanAllListeners()
        {
            if (listeners != null)
            {
                Delegate[] arr = listeners.GetInvocationList();
                foreach (Action<T0, T1> action in arr)
                {
                    listeners -= action;
                }
            }
        }

		public static Event<T0, T1> operator +(Event<T0, T1> ev, Action<T0, T1> listener) {
			ev.listeners += listener;
			return ev;
		}

		public static Event<T0, T1> operator -(Event<T0, T1> ev, Action<T0, T1> listener) {
			ev.listeners -= listener;
			return ev;
		}
    }
}
