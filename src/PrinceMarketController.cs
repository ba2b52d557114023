/*
 * Extends the market controller so that, after the base Awake, this instance is registered in the
 * IoC container and logged with its market.
 */
using IoC;
using CyriFen.Common.Market;
using UnityEngine;

public class PrinceMarketController : MarketController
{
    protected override void Awake()
    {
        base.Awake();

        IoCContainer.RegisterInstance(this);

        Debug.LogFormat("--->>> {0}, market:{1}", this, market);
    }
}
