/*
 * An animation run as an enumerator, with an onComplete event to subscribe to.
 */
using System.Collections;

public interface IAnimation : IEnumerator
{
	event AnimationOnCompleteDelegate onComplete;
}
