/*
 * Marker attribute for classes only. It holds no data.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
internal class ModalStartDelayAttribute : Attribute
{
}
