/*
 * Marker attribute that can be applied only to properties and carries no data.
 */
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{

}
