/*
 * Holds a chest type with an optional end time, where null means no end time is set.
 */
using System;

public class BallChestProcess
{
    public DateTime? EndTime { get; set; }
    public ChestTypes ChestType { get; set; }
}
