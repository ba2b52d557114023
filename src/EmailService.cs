/*
 * Email holds a message's parts; EmailService registers itself in the IoC container on Awake and
 * hands a message to the platform's mail client through a mailto URL.
 */
using System;
using IoC;
using UnityEngine;
using Controllers;

public struct Email
{
    public string recipient;
    public string subject;
    public string body;

    public Email(string recipient, string subject, string body)
    {
        this.recipient = recipient;
        this.subject = subject;
        this.body = body;
    }
}

public class EmailService : LoggableBehaviour
{
    protected override void Awake()
    {
        base.Awake();
        IoCContainer.RegisterInstance(this);
    }

    public void sendEmail(Email email)
    {
        // Escaped spaces come out as %20 rather than +.
        var body = WWW.EscapeURL(String.Format(email.subject)).Replace("+", "%20");
        Application.OpenURL(string.Format("mailto:{0}?subject={1}", email.recipient, body));
    }
}
