/*
 * Holds four unsigned 32-bit values, A through D, in one mutable struct.
 */
using System;

internal struct ABCDStruct
{
    public UInt32 A, B, C, D;
}
