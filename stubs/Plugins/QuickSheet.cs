// Stand-in for Unity-QuickSheet's ExposeProperty attribute (no runtime effect).
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
