// Stand-in for Unity's Android Java bridge: there is no Java side here, so each call prints the
// object, the method and its arguments, and an object returned stands for what the call would give.
using System;

namespace UnityEngine;

public class AndroidJavaObject
{
    readonly string name;

    public AndroidJavaObject(string className, params object[] args) => name = className;
    public void Call(string methodName, params object[] args) => Console.WriteLine("[android] " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
    public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);
    public override string ToString() => name;

    public T Call<T>(string methodName, params object[] args)
    {
        Call(methodName, args);
        return GetStatic<T>(methodName);
    }

    // A string is the field's qualified name; an object is named for what it stands for.
    public T GetStatic<T>(string fieldName)
    {
        string what = name + "." + fieldName;
        return (T)(typeof(T) == typeof(string) ? what : (object)new AndroidJavaObject(what));
    }
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(className)
    {
    }
}
