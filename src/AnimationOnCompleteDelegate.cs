/// <summary>
/// Handler with no arguments, used by IAnimation's onComplete event.
/// </summary>
public delegate void AnimationOnCompleteDelegate();
