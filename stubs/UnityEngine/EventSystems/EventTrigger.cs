// Stand-in for UnityEngine.EventSystems.EventTrigger: calls the inspector-wired entries for UI events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Only clicks are handled here, while Unity's EventTrigger also reacts to enter, exit, down,
	/// up, drag and other events.
	/// </summary>
	public class EventTrigger : MonoBehaviour, IPointerClickHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates = new List<Entry>();

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in m_Delegates.ToArray())
				if (entry.eventID == id && entry.callback != null)
					entry.callback.Invoke(eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
	}
}
