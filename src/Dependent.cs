/*
 * Wraps IoCContainer.BuildUp of this instance in an ActionLazy that subclasses reach through
 * buildUp.
 */
using IoC;
using Lazy;
public class Dependent : Loggable
{
    protected ActionLazy buildUp;

    public Dependent()
    {
        buildUp = new ActionLazy(() => IoCContainer.BuildUp(this));
    }
}
