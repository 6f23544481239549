using System;

/// <summary>
/// Marks a response type that the email service answers; Server sends its calls to Server.email.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ResponseEmail : Attribute
{
}
