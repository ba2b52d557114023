/// <summary>
/// Handler for IGiftsRepository.OnSendLimitReset, raised with no arguments.
/// </summary>
public delegate void GiftsRepositorySendReset();
