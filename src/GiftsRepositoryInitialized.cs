/// <summary>
/// Handler for IGiftsRepository.OnInitialized; it takes no arguments.
/// </summary>
public delegate void GiftsRepositoryInitialized();
