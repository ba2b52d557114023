/// <summary>
/// Handler for IGiftsRepository.OnGiftAccepted, given the gift that was accepted.
/// </summary>
public delegate void GiftsRepositoryGiftAccepted(Gift gift);
