using System;

/// <summary>
/// Marks a response type that the auth service answers; Server sends its calls to Server.auth.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ResponseAuth : Attribute
{
}
