/*
 * Describes one power-up type: its level count, color, icon, localization key, base duration and
 * per-level effect percentages. price is not stored; it is looked up in Registry.I.powerupPrices
 * by desc on each read, so it works only after that dictionary is filled.
 */
using System;
using Caves.src;
using UnityEngine;

public class PowerupInfo
{

    public int levelMax;
    public uint color;
    public SpriteContainer img;
    public String desc;
    public double duration;
    public int[] action;

    public PowerupInfo(int pLevelMax, uint pColor, SpriteContainer pImg, String pDesc, double pDuration, int[] pAction)
    {
        levelMax = pLevelMax;
        color = pColor;
        img = pImg;
        desc = pDesc;
        duration = pDuration;
        action = pAction;
    }

    public int[] price
    {
        get { return Registry.I.powerupPrices[desc]; }
    }
};
