/*
 * Draws one catch slot: its bait, a pooled list of catch items, a level constraint, a coming-soon
 * marker, the catch button and a timer, all rebuilt each time viewModel is assigned.
 */
using System;
using Controllers;
using Events;
using UIControllers;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class FishingCatchView : LoggableBehaviour
{
    public FishingBaitView bait;
    public Transform catchItemsContainer;
    public FishingCatchItemView catchItemPrototype;

    public GameObject constraint;
    public GameObject comingSoon;
    public Text constraintLevel;
    
    public GameObject catchButton;

    public GameObject time;
    public Text timeText;
    
    private ListItemViewPool<FishingCatchItemView> pool;
    
    
    protected override void Awake()
    {
        base.Awake();
        // The pool exists only after Awake, so viewModel and freePool must not run earlier.
        pool = new ListItemViewPool<FishingCatchItemView>(
            catchItemPrototype,
            catchItemsContainer
        );
    }

    private void OnDisable()
    {
    }

    public void freePool()
    {
        pool.releaseActive();
    }
    
    public FishingCatchViewModel viewModel
    {
        set
        {
            // Returns every pooled item first, so a shorter item list leaves no stale entries.
            pool.releaseActive();
            bait.viewModel = value.bait;

            var i = 0;
            foreach (var item in value.items)
            {
                var itemView = pool.get(i++);
                itemView.viewModel = item;
            }

            // Coming soon hides the level constraint and the timer even when they have text.
            comingSoon.SetActive(value.comingSoon);
            constraint.SetActive(!value.comingSoon && !String.IsNullOrEmpty(value.level));
            constraintLevel.text = value.level;
            
            catchButton.SetActive(value.displayButton);
            
            time.SetActive(!String.IsNullOrEmpty(value.time) && !value.comingSoon);
            timeText.text = value.time;
        }
    }
}
