/*
 * Positions and fills a shield image beside an HP bar. Awake records the image's width. SetArmor
 * sets the fill to the armor fraction and moves the image to where HP plus armor ends, capped at
 * the full width. The two private step methods move the fill toward a target by a fixed amount per
 * call.
 */
using DRALEBEX;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LifeBarArmor : MonoBehaviour, IDisposable
{
    private float ArmorWidth;
    public Image ArmorBar;

    private float mArmorIncreaseSpeed = 0.01f;
    private float mArmorUncreaseSpeed = 0.05f;

    void Awake()
    {
        if (ArmorBar != null)
        {
            // Stays 0 if no image is assigned at Awake, which puts every later position at x = 0.
            ArmorWidth = ArmorBar.rectTransform.rect.width;
        }
    }

    public void SetArmor(float hpPercent, float armorPercent)
    {
        this.SetFillAmount(armorPercent);
        // With HP 0.6 and armor 0.3 the image sits at 0.9 of the width; HP 0.8 with armor 0.4 is
        // capped at 1.
        if (hpPercent + armorPercent < 1)
        {
            this.SetWidthPercent(hpPercent + armorPercent);
        }
        else
        {
            this.SetWidthPercent(1);
        }
    }

    private void SetWidthPercent(float percent)
    {
        if (ArmorBar != null)
        {
            var localPos = ArmorBar.rectTransform.localPosition;
            localPos.x = ArmorWidth * percent;
            ArmorBar.rectTransform.localPosition = localPos;
        }
    }

    private void SetFillAmount(float amount)
    {
        if (ArmorBar != null)
        {
            ArmorBar.fillAmount = amount;
        }
    }

    public void Dispose()
    {
        ArmorBar = ArmorBar.TryDispose();
    }

    void IncreaseFillAmount(float amount)
    {
        if (ArmorBar != null)
        {
            if (ArmorBar.fillAmount + mArmorIncreaseSpeed < amount)
            {
                ArmorBar.fillAmount += mArmorIncreaseSpeed;
            }
            else
            {
                ArmorBar.fillAmount = amount;
            }
        }
    }

    void UncreaseillAmount(float amount)
    {
        if (ArmorBar != null)
        {
            if (ArmorBar.fillAmount - mArmorUncreaseSpeed > amount)
            {
                ArmorBar.fillAmount -= mArmorUncreaseSpeed;
            }
            else
            {
                ArmorBar.fillAmount = amount;
            }
        }
    }
}
