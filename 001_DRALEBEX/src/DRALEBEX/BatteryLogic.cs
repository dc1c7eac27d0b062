/*
 * Caches the device battery level as a fraction from 0 to 1 and rereads it once a minute, using
 * time that the caller passes in through Update. The constructor creates the Java helper and reads
 * the level at once, so BatteryPercent has a value from the first access. Update adds the caller's
 * delta and triggers a new read once the total passes UPDATE_TIME. Only the Android branch queries
 * the device; on every other platform Percent keeps its last value, which starts at 1.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 电池电量控制
    /// </summary>
    public class BatteryLogic : SimpleSingleton<BatteryLogic>
    {
        //=========================================================
        //类型/常量
        //=========================================================
        const string ANDROID_PATH = "/sys/class/power_supply/battery/capacity";

        /// <summary>
        /// Refresh interval in seconds (60). Update compares the accumulated delta against it.
        /// </summary>
        const float UPDATE_TIME = 1f * 60f;


        //=========================================================
        //成员变量
        //=========================================================
        float Percent = 1;
        /// <summary>
        /// Seconds accumulated since the last read. It is set back to 0 when a read fires, so any
        /// time beyond 60 s is dropped rather than carried over.
        /// </summary>
        float TempTime = 0;

        AndroidJavaClass mAndroid;

        /// <summary>
        /// 构造函数
        /// </summary>
        public  BatteryLogic()
        {
            mAndroid = new AndroidJavaClass("com.priraro.www.exts.ExtendDataBase");
            //开始执行
            ExecuteBattery();
        }

        /// <summary>
        /// 电量信息
        /// </summary>
        public float BatteryPercent
        {
            // Fraction of full charge, e.g. 0.85 for 85%. It stays 1 until an Android read
            // replaces it.
            get { return Percent; }
        }

        /// <summary>
        /// 每帧更新
        /// </summary>
        public void Update(float t)
        { 
            TempTime+=t;
            // The test is strictly greater, so at 1/60 s per frame the read happens on the frame
            // that pushes the total past 60.
            if (TempTime > UPDATE_TIME)
            {
                TempTime = 0;
                //开始执行
                ExecuteBattery();
            }
        }

        /// <summary>
        /// 执行更新
        /// </summary>
        void ExecuteBattery()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        CalculateAndroidBattery2(); break;
                    }
                case RuntimePlatform.IPhonePlayer:
                    {
                        CalculateIOSBattery(); break;
                    }
            }
        }


        /// <summary>
        /// 计算电池电量 Android
        /// </summary>
        void CalculateAndroidBattery2()
        {
            int android = mAndroid.CallStatic<int>("GetCurrentBattery");
            // The Java call returns a whole percentage, and dividing by 100.0f turns e.g. 73 into
            // 0.73. Plain integer division would give 0.
            Percent = android/100.0f;
        }

        /// <summary>
        /// 计算电池电量 IOS
        /// </summary>
        void CalculateIOSBattery()
        {
            
        }
    }
}
