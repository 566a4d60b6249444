/*
 * Plain data holder for a planet: five integer indexes plus a name and a code, settable through a
 * constructor or the properties.
 */
using UnityEngine;

public class XingxingEnity {

    /// <summary>
    /// Leaves every index at 0 and both strings null.
    /// </summary>
    public XingxingEnity()
    {

    }

    /// <summary>
    /// Fills only the five indexes, so Name and Code stay null until set.
    /// </summary>
    public XingxingEnity(int xingxingVolume, int atmosphericStructure, int gravitationalField, int waterResource, int planetaryOrbit)
    {
        this.XingxingVolume = xingxingVolume;
        this.AtmosphericStructure = atmosphericStructure;
        this.GravitationalField = gravitationalField;
        this.WaterResource = waterResource;
        this.PlanetaryOrbit = planetaryOrbit;
    }

    //指数对应：星球体积
    public int XingxingVolume { get; set; }

    //指数对应：大气结构
    public int AtmosphericStructure { get; set; }

    //指数对应：重力场
    public int GravitationalField { get; set; }

    //指数对应：水资源
    public int WaterResource { get; set; }

    //指数对应：行星轨道
    public int PlanetaryOrbit { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }
}
