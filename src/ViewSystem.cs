using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ViewSystem : MonoBehaviour
{
	[SerializeField]
	FeedbackScreenView _feedbackView;
	[SerializeField]
	RewardView _rewardView;
	[SerializeField]
	MessageView _messageView;

	IDictionary<Type, ViewBase> _mapViews;

    private void Awake()
    {
		// Only these three view types can be opened.
		_mapViews = new Dictionary<Type, ViewBase>
		{
			{ typeof(FeedbackScreenView), _feedbackView},
            { typeof(RewardView), _rewardView},
            { typeof(MessageView), _messageView},
        };
	}

	/// <summary>
	/// OpenView shows the registered view and returns it cast to T. An unregistered type throws
	/// ArgumentException.
	/// </summary>
	public T OpenView<T>() where T: ViewBase
	{
		var type = typeof (T);
		ViewBase view;
		// The map is built in Awake, so other components can open views from their own Start.
		if (_mapViews.TryGetValue(type, out view))
		{
			view.Show ();
			return (T)view;
		}

		throw new ArgumentException ();
	}
}
