/// <summary>
/// Handler that takes the new speed as a float.
/// </summary>
public delegate void IntroMoviePlaneSpeedChandedEventHandler(float speed);
