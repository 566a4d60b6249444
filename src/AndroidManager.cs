/*
 * Base of the Android SDK bridges: calls static methods of the Java class that javaClassName
 * names, through AndroidJavaClass.
 */
using UnityEngine;

public abstract class AndroidManager : MonoBehaviour
{
    protected abstract string javaClassName { get; }

    /// <summary>
    /// 调用Java类的静态方法
    /// </summary>
    public void CallStatic(string methodName, params object[] args)
    {
        new AndroidJavaClass(javaClassName).CallStatic(methodName, args);
    }
}
