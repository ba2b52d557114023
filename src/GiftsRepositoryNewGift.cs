/// <summary>
/// Handler for IGiftsRepository.OnNewGift; it passes no gift along.
/// </summary>
public delegate void GiftsRepositoryNewGift();
