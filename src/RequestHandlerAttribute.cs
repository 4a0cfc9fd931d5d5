using System;

/// <summary>
/// Marks a WWWCallback method as the handler of the server push whose "_r" is m_route.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class RequestHandlerAttribute : Attribute
{
    public string m_route;

    public RequestHandlerAttribute(string route)
    {
        m_route = route;
    }
}
