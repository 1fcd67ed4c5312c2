/*
 * Holds one public, initially empty list of FamousBuildingData entries.
 */
using System.Collections.Generic;

public class Task
{
    public List<FamousBuildingData> taskList = new List<FamousBuildingData>();
}
