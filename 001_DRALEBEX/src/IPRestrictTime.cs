/*
 * Classes shaped for XmlSerializer that read two documents. FONT_GROP_LIST holds groups of
 * per-country font names and character spacings, and SUPPORT_DEVICE_LIST holds device models.
 * findDevice checks a model against the loaded device list.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections.Generic;

[XmlRoot("FONT_GROP_LIST")]
public class XmlFontList
{

    [XmlIgnore]
    public List<XmlFontGrop> fontGropList_ = new List<XmlFontGrop>();

    /// <summary>
    /// The serializer goes through this array property, while code uses fontGropList_. Each get
    /// builds a new array, so replacing its entries does not change the list, and setting null
    /// throws ArgumentNullException from the List constructor.
    /// </summary>
    [XmlElement("FONT_GROP")]
    public XmlFontGrop[] FontGrops
    {
        get { return this.fontGropList_.ToArray(); }
        set { this.fontGropList_ = new List<XmlFontGrop>(value); }
    }
}

public class XmlFontGrop
{
    [XmlAttribute("Index")]
    public int index_;

    [XmlAttribute("Name")]
    public string name_;

    [XmlElement("FONT_INFO")]
    public XmlFontInfo[] FontInfos
    {
        get
        {
            return this.fontInfoList_.ToArray();
        }
        set
        {
            // Unlike FontGrops and DeviceInfos, a null value is ignored here and the existing list
            // is kept.
            if (value != null)
            {
                this.fontInfoList_ = new List<XmlFontInfo>(value);
            }
        }
    }

    [XmlIgnore]
    public List<XmlFontInfo> fontInfoList_ = new List<XmlFontInfo>();
}

public class XmlFontInfo
{
    [XmlAttribute("Country")]
    public string countryName_;

    [XmlAttribute("FontName")]
    public string fontName_;

    [XmlAttribute("CharSpacing")]
    public float charSpacing_;
}

[XmlRoot("SUPPORT_DEVICE_LIST")]
public class XmlSupportDeviceList
{

    [XmlIgnore]
    public List<XmlDeviceInfo> deviceInfoList_ = new List<XmlDeviceInfo>();

    [XmlElement("DEVICE")]
    public XmlDeviceInfo[] DeviceInfos
    {
        get { return this.deviceInfoList_.ToArray(); }
        set { this.deviceInfoList_ = new List<XmlDeviceInfo>(value); }
    }

    /// <summary>
    /// Linear scan using ordinal, case-sensitive string ==, so "ABC" does not match "abc"; it
    /// returns true at the first match.
    /// </summary>
    public bool findDevice(string model)
    {
        for ( int i = 0; i < deviceInfoList_.Count; ++i )
        {
            XmlDeviceInfo info = deviceInfoList_[i];
            if ( info.model_ == model )
            {
                return true;
            }
        }

        return false;
    }
}

public class XmlDeviceInfo
{
    [XmlAttribute("Index")]
    public int index_;

    [XmlAttribute("Model")]
    public string model_;
}
