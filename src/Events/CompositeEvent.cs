/*
 * Bundles several typed events behind one object, so callers subscribe with += and -= and raise
 * with one overloaded fire method; the compiler picks the inner event from the static type of the
 * listener or the argument. Each class keeps one inner event per supported listener type and only
 * forwards to it. Type arguments must differ, otherwise the fire and operator overloads become
 * ambiguous at the call site; likewise a lambda whose body suits more than one type argument makes
 * += ambiguous, so pass a typed delegate or cast it.
 */
using System;

namespace Events
{
    /// <summary>
    /// One event that carries listeners of several argument types; fire reaches the listeners of
    /// its own argument type only.
    /// </summary>
    public class CompositeEvent<T1, T2>
    {
        /// <summary>
        /// Listeners added here are reached only by the fire() overload with no argument, never by
        /// fire(T1) or fire(T2).
        /// </summary>
        private Event event0 = new Event();
        private Event<T1> event1 = new Event<T1>();
        private Event<T2> event2 = new Event<T2>();

        public void fire()
        {
            event0.fire();
        }

        public void fire(T1 arg)
        {
            event1.fire(arg);
        }

        public void fire(T2 arg)
        {
            event2.fire(arg);
        }

        /// <summary>
        /// Changes the inner event of ev and hands back ev itself, so ev += listener keeps the same
        /// instance; a null ev throws NullReferenceException.
        /// </summary>
        public static CompositeEvent<T1, T2> operator +(CompositeEvent<T1, T2> ev, Action listener)
        {
            ev.event0 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2> operator -(CompositeEvent<T1, T2> ev, Action listener)
        {
            ev.event0 -= listener;
            return ev;
        }

        /// <summary>
        /// An Action&lt;T1&gt; lands in event1 and is reached only by fire(T1), for example fire(x)
        /// where x has static type T1.
        /// </summary>
        public static CompositeEvent<T1, T2> operator +(CompositeEvent<T1, T2> ev, Action<T1> listener)
        {
            ev.event1 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2> operator +(CompositeEvent<T1, T2> ev, Action<T2> listener)
        {
            ev.event2 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2> operator -(CompositeEvent<T1, T2> ev, Action<T2> listener)
        {
            ev.event2 -= listener;
            return ev;
        }
    }

    /// <summary>
    /// Same pattern as the two-argument form without the parameterless event: each fire overload
    /// reaches only the listeners added with the matching Action type.
    /// </summary>
    public class CompositeEvent<T1, T2, T3>
    {
        private Event<T1> event1 = new Event<T1>();
        private Event<T2> event2 = new Event<T2>();

        public void fire(T1 arg)
        {
            event1.fire(arg);
        }

        public void fire(T2 arg)
        {
            event2.fire(arg);
        }

        public static CompositeEvent<T1, T2, T3> operator +(CompositeEvent<T1, T2, T3> ev, Action<T1> listener)
        {
            ev.event1 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3> operator -(CompositeEvent<T1, T2, T3> ev, Action<T1> listener)
        {
            ev.event1 -= listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3> operator +(CompositeEvent<T1, T2, T3> ev, Action<T2> listener)
        {
            ev.event2 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3> operator -(CompositeEvent<T1, T2, T3> ev, Action<T2> listener)
        {
            ev.event2 -= listener;
            return ev;
        }
    }

    /// <summary>
    /// Four independent events chosen by static type; for example fire(t3) with a T3 argument
    /// reaches only listeners added as Action&lt;T3&gt;, and removing with -= touches only that
    /// same event.
    /// </summary>
    public class CompositeEvent<T1, T2, T3, T4>
    {
        private Event<T1> event1 = new Event<T1>();
        private Event<T2> event2 = new Event<T2>();
        private Event<T3> event3 = new Event<T3>();
        private Event<T4> event4 = new Event<T4>();

        public void fire(T1 arg)
        {
            event1.fire(arg);
        }

        public void fire(T2 arg)
        {
            event2.fire(arg);
        }

        public void fire(T3 arg)
        {
            event3.fire(arg);
        }

        public void fire(T4 arg)
        {
            event4.fire(arg);
        }

        /// <summary>
        /// Adds to event1 and hands back ev itself, as every operator in these classes does.
        /// </summary>
        public static CompositeEvent<T1, T2, T3, T4> operator +(CompositeEvent<T1, T2, T3, T4> ev, Action<T1> listener)
        {
            ev.event1 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3, T4> operator -(CompositeEvent<T1, T2, T3, T4> ev, Action<T1> listener)
        {
            ev.event1 -= listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3, T4> operator +(CompositeEvent<T1, T2, T3, T4> ev, Action<T2> listener)
        {
            ev.event2 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3, T4> operator -(CompositeEvent<T1, T2, T3, T4> ev, Action<T2> listener)
        {
            ev.event2 -= listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3, T4> operator +(CompositeEvent<T1, T2, T3, T4> ev, Action<T3> listener)
        {
            ev.event3 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3, T4> operator -(CompositeEvent<T1, T2, T3, T4> ev, Action<T3> listener)
        {
            ev.event3 -= listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3, T4> operator +(CompositeEvent<T1, T2, T3, T4> ev, Action<T4> listener)
        {
            ev.event4 += listener;
            return ev;
        }

        public static CompositeEvent<T1, T2, T3, T4> operator -(CompositeEvent<T1, T2, T3, T4> ev, Action<T4> listener)
        {
            ev.event4 -= listener;
            return ev;
        }
    }
}
