/*
 * Subclass of BasePower that adds no members of its own.
 */
using System;
[Serializable]
public class BaseDefensePower : BasePower
{
}
