/*
 * Narrows the panning context to seedbed controllers and adds no members.
 */
using Models;

namespace Controllers
{
    public abstract class SeedbedPanningGexturesContext : PanningGesturesContext<SeedbedController>
    {
    }
}
