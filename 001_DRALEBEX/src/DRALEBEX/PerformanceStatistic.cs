/*
 * 性能统计覆盖原有的2D FPS显示功能
 */

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace DRALEBEX
{
	/// <summary>
	/// Collects runtime statistics in static state. Update turns frame intervals into FPS samples
	/// for the min, max, average and a histogram, AddDelaySample fills a second histogram, and
	/// Begin/EndLogicSample total named timings per frame number. Start clears the counters and
	/// enables sampling, Stop only disables it, and Draw and SaveToFile output the results.
	/// </summary>
	public class PerformanceStatistic 
	{
		/// <summary>
		/// Holds SystemInfo values converted to strings; the static constructor fills one instance.
		/// </summary>
		public class Deviceinfo
		{
			public string deviceName;
			public string deviceModel;
			public string systemMemSize;
			public string operatingSystem;
			public string gpuFullName;
			public string multiThreaded;
			public string processorCount;
			public string processorFrequency;
			public string processorType;

			/// <summary>
			/// Joins every field as '|key = value' with no trailing separator, e.g. '|devicename =
			/// A|deviceModel = B...'.
			/// </summary>
			public string GetFullInfo()
			{
				string _full_info_str = "|devicename = " + deviceName;
                _full_info_str = _full_info_str + "|deviceModel = " + deviceModel;
				_full_info_str = _full_info_str + "|memsize = " + systemMemSize;
				_full_info_str = _full_info_str + "|op = " + operatingSystem;
				_full_info_str = _full_info_str + "|gpu = " + gpuFullName;
				_full_info_str = _full_info_str + "|mt = " + multiThreaded;
				_full_info_str = _full_info_str + "|cpucount = " + processorCount;
				_full_info_str = _full_info_str + "|cpufrequency = " + processorFrequency;
				_full_info_str = _full_info_str + "|cputype = " + processorType;

				return _full_info_str;
			}
		}

		/// <summary>
		/// One histogram bucket. A sample goes to the first bucket in array order whose MinValue it
		/// reaches, so with the arrays sorted high to low a bucket covers its MinValue up to, but
		/// not including, the previous bucket's MinValue.
		/// </summary>
		public class Distribute
		{
			public float MinValue;		// 最小值
			public string name;			// 区间名称
			public int count = 0;		// 统计数
		}

		/// <summary>
		/// AddResourceLoadCount and AddInstanceCount bump these whether or not sampleFps is set,
		/// and only Reset zeroes them.
		/// </summary>
		public static int mInstanceCount = 0;
		public static int mResourceLoadCount = 0;

		/// <summary>
		/// Each BeginLogicSample resets startTime, while costTime keeps adding milliseconds over
		/// every Begin/End pair for the same name and frame.
		/// </summary>
		public class LogicFrameCostSubItem
		{
			public string sampleName;
			public DateTime startTime;
			public double costTime;
		}

		public class LogicFrameCost
		{
			public Dictionary<string,LogicFrameCostSubItem> mFrameSubElapsed = new Dictionary<string, LogicFrameCostSubItem>();
			/// <summary>
			/// Emits ' name = cost' per sample, e.g. ' AI = 1.5 Move = 0.2', or an empty string
			/// when there are none.
			/// </summary>
			public string GetStringValue()
			{
				string _costInfo = string.Empty;
				foreach(KeyValuePair<string, LogicFrameCostSubItem> _key in mFrameSubElapsed)
				{
					_costInfo += string.Format(" {0} = {1}", _key.Key, _key.Value.costTime);
				}

				return _costInfo;
			}

			public void Clear()
			{
				if(mFrameSubElapsed != null)
				{
					mFrameSubElapsed.Clear();
				}
			}
		}
		
		/// <summary>
		/// Logic timings keyed by the caller's frame number. Reset leaves this untouched, and only
		/// ClearAllLogicSampleData empties it.
		/// </summary>
		private static Dictionary<int,LogicFrameCost> mFrameElapsed = new Dictionary<int, LogicFrameCost>();
		private static LogicFrameCost curLogicCostObject = null;

		/// <summary>
		/// Number of FPS samples, used as the divisor for avgFps and for the bucket percentages in
		/// Draw.
		/// </summary>
		public static int count = 0;			// FPS 计数
		/// <summary>
		/// Sentinels outside any real FPS so the first sample replaces both; Draw shows them as
		/// they are until a sample arrives.
		/// </summary>
		public static float MinFps = 9999.0f;	// 最小FPS
		public static float MaxFps = -9999.0f;	// 最大FPS

		static double total_ = 0;				// 总FPS

		// FPS分布区间设置，按照从高到低的数值排序
		public static Distribute[] distributes = new Distribute[]
		{
			new Distribute() { MinValue = 55.0f },
			new Distribute() { MinValue = 50.0f },
			new Distribute() { MinValue = 45.0f },
			new Distribute() { MinValue = 40.0f },
			new Distribute() { MinValue = 35.0f },
			new Distribute() { MinValue = 30.0f },
			new Distribute() { MinValue = 25.0f },
			new Distribute() { MinValue = 20.0f },
			new Distribute() { MinValue = 15.0f },
			new Distribute() { MinValue = 10.0f },
			new Distribute() { MinValue = 5.0f },
			new Distribute() { MinValue = 0.0f }
		};

		public static bool sampleFps;	// 是否进行FPS统计，优化策略为，暂停游戏时不进行FPS统计
        public static double profiler_lastTime = -10f;		// FPS统计 - 上一帧时间
		public static float profiler_fps = 0;	// FPS统计 - 当前FPS

		private static DateTime startTime = DateTime.Now;// FPS统计 - 统计开始的时间

		// 平均FPS
        public static float avgFps
        {
            // E.g. a total_ of 150 over a count of 3 gives 50; with no samples it returns 0
            // instead of dividing by zero.
            get { return count == 0 ? 0 : (float)(total_ / count); }
        }

        public static Deviceinfo userDeviceInfo = null;

		/// <summary>
		/// Static field initializers, including delayDistributes declared further down, run before
		/// this body, so both arrays exist here. The names come out as '&gt;= 55', '50 - 55' ... '0
		/// - 5' for FPS and '&gt;= 600', '500 - 600' ... '0 - 100' for delay.
		/// </summary>
		static PerformanceStatistic()
		{
			for (int i = 0; i < distributes.Length; i++)
			{
				if (i == 0)
				{
					// 最高帧率分布
					distributes[i].name = ">= " + distributes[i].MinValue;
				}
				else
				{
					distributes[i].name = distributes[i].MinValue + " - " + distributes[i - 1].MinValue;
				}
			}

			userDeviceInfo = new Deviceinfo();
			userDeviceInfo.deviceName = UnityEngine.SystemInfo.deviceName;
            userDeviceInfo.deviceModel = UnityEngine.SystemInfo.deviceModel;
			userDeviceInfo.systemMemSize = UnityEngine.SystemInfo.systemMemorySize.ToString();
			userDeviceInfo.operatingSystem = UnityEngine.SystemInfo.operatingSystem;
			userDeviceInfo.gpuFullName = UnityEngine.SystemInfo.graphicsDeviceName;
			userDeviceInfo.multiThreaded = UnityEngine.SystemInfo.graphicsMultiThreaded.ToString();
			userDeviceInfo.processorCount = UnityEngine.SystemInfo.processorCount.ToString();
			userDeviceInfo.processorFrequency = UnityEngine.SystemInfo.processorFrequency.ToString();
            userDeviceInfo.processorType = UnityEngine.SystemInfo.processorType.ToString();

			for (int i = 0; i < delayDistributes.Length; i++)
			{
				if (i == 0)
				{
					delayDistributes[i].name = ">= " + delayDistributes[i].MinValue;
				}
				else
				{
					delayDistributes[i].name = delayDistributes[i].MinValue + " - " + delayDistributes[i - 1].MinValue;
				}
			}
		}

		// 开始统计
		public static void Start()
		{
			// Resetting first drops data from an earlier run before sampling resumes.
			Reset();

			sampleFps = true;
		}

		// 暂停统计
		public static void Stop()
		{
			sampleFps = false;
		}

		/** 性能统计数据:
		 *    统计时间、设备信息、各FPS分布个数、平均帧数
		 *    统计目标平均帧数： ( 60帧>55帧, 55帧>50帧, 50帧>45帧, 45帧>40帧, 40帧>35帧, 35帧>30帧, 30帧>25帧, 25帧>20帧, 20帧> ), 30帧统计: > 30帧< 60帧保持>60%、 < 30帧 < 1% << 标注统计数
		*/	

		// 重置数据
		public static void Reset()
		{
			// Clears the FPS, delay and counter data, but not the per-frame logic timings or
			// userDeviceInfo.
			startTime = DateTime.Now;

			count = 0;
			MinFps = 9999.0f;	// 重置最小帧率 - 优化策略：确定真实的FPS的最小值
			MaxFps = -9999.0f;	// 重置最大帧数
			total_ = 0;			// 重置FPS和

			for (int i = 0; i < distributes.Length; i++)
			{
				distributes[i].count = 0;		// 重置分布统计
			}

            profiler_lastTime = -10f;	// FPS统计 - 上一帧时间
			profiler_fps = 0;	// FPS统计 - 当前FPS

			for (int i = 0; i < delayDistributes.Length; i++)
			{
				delayDistributes[i].count = 0;		// 重置分布统计
			}

			mInstanceCount = mResourceLoadCount = 0;
		}

		// 添加样本
		private static void AddSample(float fps)
		{
			total_ += fps;
			count++;

			if (MinFps > fps)
			{
				MinFps = fps;
			}

			if (MaxFps < fps)
			{
				MaxFps = fps;
			}

			// Walks the buckets from high to low and counts the sample once; e.g. 47.3 fails 55
			// and 50, then lands in '45 - 50'.
			int length = distributes.Length;
			for (int i = 0; i < length; i++)
			{
				Distribute statistic = distributes[i];
				if (fps >= statistic.MinValue)
				{
                    statistic.count++;
                    break;
				}
			}
		}

		// 延迟的分布区间设置，按照从高到低的数值排序
		public static Distribute[] delayDistributes = new Distribute[]
		{
			new Distribute() { MinValue = 600.0f },
			new Distribute() { MinValue = 500.0f },
			new Distribute() { MinValue = 400.0f },
			new Distribute() { MinValue = 300.0f },
			new Distribute() { MinValue = 200.0f },
			new Distribute() { MinValue = 100.0f },
			
			new Distribute() { MinValue = 0.0f }
		};

        /// <summary>
        /// Counts the delay in one bucket only, e.g. 250 lands in '200 - 300'. It doesn't touch
        /// count or the FPS min, max and total, and a negative value matches no bucket and is
        /// dropped.
        /// </summary>
        public static void AddDelaySample(float fDelay)
		{
            if (sampleFps == false)
            {
                return;
            }

			int length = delayDistributes.Length;
            
			for (int i = 0; i < length; i++)
			{
				Distribute statistic = delayDistributes[i];
                if (fDelay >= statistic.MinValue)
				{
                    statistic.count++;
					break;
				}
			}
		}




		//-----------------------------------FrameRate----------------------------------------

		// 资源加载 add
		public static void AddResourceLoadCount()
		{
			mResourceLoadCount++;
		}
		//实例化对象 add
		public static void AddInstanceCount()
		{
			mInstanceCount++;
		}
		
		
		
		/** 帧率统计 - MonoBehavior的Update中实时计算当前的FPS
		 * */
		public static void Update()
		{
			if(sampleFps == false)
				return;
			
			// 帧率统计
			double time = Time.realtimeSinceStartup;
			// After Reset, the first Update only stores the time and adds no sample.
			// Stop does not clear this time, so resuming
			// without Start measures across the pause.
			if (profiler_lastTime < 0)
			{
				profiler_lastTime = time;
				return;
			}
			else
			{
                // FPS is the inverse of the seconds since the last Update, e.g. 0.02 s gives 50.
                profiler_fps = 1f / (float)(time - profiler_lastTime);
				profiler_lastTime = time;
			}

            AddSample(profiler_fps);
		}

		/// <summary>
		/// Looks up or creates the entry for curFrame, then the one for sampleName, and stamps its
		/// start time. A repeated Begin for the same name and frame restarts the clock but keeps
		/// costTime, so several pairs add up.
		/// </summary>
		public static void BeginLogicSample(string sampleName,int curFrame)
		{
			if(sampleFps == false)
				return;

			if(mFrameElapsed != null)
			{
				if(mFrameElapsed.ContainsKey(curFrame))
				{
					curLogicCostObject = mFrameElapsed[curFrame];
				}
				else
				{
					LogicFrameCost _obj = new LogicFrameCost();
					curLogicCostObject = _obj;
					mFrameElapsed.Add(curFrame,_obj);
				}
				if(curLogicCostObject != null)
				{
					if(curLogicCostObject.mFrameSubElapsed.ContainsKey(sampleName))
					{
						curLogicCostObject.mFrameSubElapsed[sampleName].startTime = DateTime.Now;
					}
					else
					{
                        LogicFrameCostSubItem _obj = new LogicFrameCostSubItem();
                        _obj.costTime = 0;
                        _obj.startTime = DateTime.Now;
                        _obj.sampleName = sampleName;

                        curLogicCostObject.mFrameSubElapsed.Add(sampleName, _obj);
					}
				}
				curLogicCostObject = null;
			}
		}

		/// <summary>
		/// Adds the milliseconds since the stored start time. When no Begin was recorded for this
		/// frame and name, nothing happens.
		/// </summary>
		public static void EndLogicSample(string sampleName, int curFrame)
		{
			if(sampleFps == false)
				return;

			if(mFrameElapsed != null)
			{
				if(mFrameElapsed.ContainsKey(curFrame))
				{
					curLogicCostObject = mFrameElapsed[curFrame];
					if(curLogicCostObject != null && curLogicCostObject.mFrameSubElapsed.ContainsKey(sampleName))
					{
						curLogicCostObject.mFrameSubElapsed[sampleName].costTime += (DateTime.Now - curLogicCostObject.mFrameSubElapsed[sampleName].startTime).TotalMilliseconds;
					}
				}
				else
				{
				}

				curLogicCostObject = null;
			}
		}

		public static void ClearAllLogicSampleData()
		{
			if(mFrameElapsed != null)
			{
				foreach(KeyValuePair<int,LogicFrameCost> _key in mFrameElapsed)
				{
					_key.Value.Clear();
				}
				mFrameElapsed.Clear();
			}
		}

		/// <summary>
		/// Writes one line per frame as '|frame = ' plus each sample's ' name = cost', e.g. '|12 =
		/// AI = 1.5' followed by a newline.
		/// </summary>
		public static string GetLogicStatisticInfo()
		{
			string _logic_info = string.Empty;
			if(mFrameElapsed != null)
			{
				foreach(KeyValuePair<int,LogicFrameCost> _key in mFrameElapsed)
				{
					_logic_info += string.Format("|{0} = {1}\n", _key.Key , _key.Value.GetStringValue());
				}
			}

			return _logic_info;
		}

		/** 在游戏界面绘制FPS统计数据
		 * */
		public static void Draw()
		{
			// Uses GUI.Label, so it has to be called from an OnGUI method.
			StringBuilder builder = new StringBuilder();

			// - 绘制增加
			builder.Append("<size=24>");
			builder.AppendLine("FPS Statistics:");
			builder.AppendLine(string.Format("Frame: {0}", count));
			builder.AppendLine(string.Format("Avg:   {0:F2}", avgFps));
			builder.AppendLine(string.Format("Min:   {0:F2}", MinFps));
			builder.AppendLine(string.Format("Max:   {0:F2}", MaxFps));
			builder.AppendLine(string.Format("Fps:   {0:F2}", profiler_fps));

			bool ready = false;	// 是否已经绘制统计数据
			// 统计数据
			for (int i = 0; i < distributes.Length; i++)
			{
				Distribute data = distributes[i];
				// Leading buckets with a zero count are skipped. Once a bucket with samples is
				// printed, every lower bucket follows, zeros included; e.g. 30 samples out of 120
				// show as 25.00%.
				if (data.count != 0 || ready)
				{
					ready = true;
					builder.AppendLine(string.Format("{0}: {1} ({2:F2}%)", data.name, data.count, (data.count * 100.00 / count)));
				}
			}

			builder.Append("</size>");

			// Restores the previous GUI.color so the red doesn't carry over to later GUI drawing.
			Color color = GUI.color;

			GUI.color = Color.red;
			GUI.Label(new Rect(20, 20, Screen.width, Screen.height), builder.ToString());
			GUI.color = color;
        }
		
		
		public static void SaveToFile(ulong gameID,string str)
		{
			
			//写本地文件
			string _path = string.Format("{0}/",Application.persistentDataPath);
			
			if (!Directory.Exists(_path))
			{
	            Directory.CreateDirectory(_path);
	        }
			
			// 文件路径：文件夹 + 游戏运行时间 + Logs标识
			DateTime _nowTime = DateTime.Now;
			// The name is the local time as MM-dd-HH-mm-ss, then 'gameid_', the id and
			// 'StatisticInfo.txt', with no separators between the parts.
			_path = _path + _nowTime.ToString("MM-dd-HH-mm-ss") + "gameid_" + gameID.ToString() + "StatisticInfo.txt";
			
			// Append mode creates the file if it is missing, or adds to it if two saves for the
			// same id fall in the same second. An empty str still leaves an empty file.
			FileStream _file = new FileStream(_path, FileMode.Append);
			if(_file != null)
			{
				if(!str.IsNullOrEmpty())
				{
					byte[] byt = Encoding.UTF8.GetBytes(str);
					_file.Write(byt, 0, byt.Length);
				}
				_file.Flush();
				_file.Close();
				_file.Dispose();
			}
			_file = null;
		}
	}

}
