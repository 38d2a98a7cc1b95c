/*
 * Base for C# objects that implement a Java interface. Java calls are matched to C# methods by
 * name, so these lower-case methods answer the java.lang.Object calls with their .NET
 * counterparts.
 */
using UnityEngine;

public abstract class AAndroidJavaProxy : AndroidJavaProxy
{
    protected AAndroidJavaProxy (string javaInterface) : base (javaInterface)
    {
	
    }
	
    protected bool equals (AndroidJavaObject obj)
    {
        return base.equals (obj);
    }

    protected System.Type getClass ()
    {
        return this.GetType ();
    }

    protected int hashCode ()
    {
        return this.GetHashCode ();
    }

    /// <summary>
    /// notify, notifyAll and the wait overloads do nothing and return at once.
    /// </summary>
    protected void notify ()
    {
	
    }

    protected void notifyAll ()
    {
	
    }

    protected string toString ()
    {
        return this.ToString ();
    }

    protected void wait (long millis, int nanos)
    {
	
    }

    protected void wait (long millis)
    {
	
    }

    protected void wait ()
    {
	
    }
}
