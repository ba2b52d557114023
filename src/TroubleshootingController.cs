/*
 * Builds a support email from the SupportEmail and Subject fields, with an empty body, and passes
 * it to the email service; Awake registers this behaviour in the container.
 */
using Controllers;
using IoC;
using Lazy;

/// <summary>
/// Lets the player write to support about a problem.
/// </summary>
public class TroubleshootingController : LoggableBehaviour
{
	private LazyDependency<EmailService> _emailService = new LazyDependency<EmailService>();
	protected EmailService emailService { get { return _emailService.Force; } }

	public string SupportEmail;
	public string Subject;

	protected override void Awake()
	{
		base.Awake();
		IoCContainer.RegisterInstance(this);
	}

	public void sendHavingTroublesEmail()
	{
		emailService.sendEmail(new Email(SupportEmail, Subject, string.Empty));
	}
}
