namespace DRALEBEX {
	/// <summary>
	/// 帧管理.
	/// TS 服务器为原始frame.
	/// Client 理论上有两套frame. logicFrame Count 里面需要同步lastframe, render 数据由ilogicRender内部自分配
	/// </summary>
	public static class FrameInfo {
		/// <summary>
		/// cur client & GameImpl frame
		/// </summary>
		public static int CurFrame ;
		/// <summary>
		/// cur ts server frame
		/// </summary>
		public static int ServerFrame ;
		/// <summary>
		/// last more frame from server
		/// </summary>
		public static int LastRecvFrame ;
		/// <summary>
		/// server need to reconnect .
		/// </summary>
		public static bool Dirty ;
		
		/// <summary>
		/// frame seq . //logic
		/// 当帧为1表示第一次提交操作
		/// </summary>
		public static byte Seq;

		public static void SetDirty(bool val)
		{
			Dirty = val;
		}

		public static void IncSeq(){
			// Seq is a byte, so it wraps from 255 back to 0.
			Seq ++;
		}

		/// <summary>
		/// 缓存帧数量
		/// </summary>
		public static int CacheFrame {
			get {
				// This is clamped to 0 when the local frame is ahead of the last received one.
				int diff = LastRecvFrame - CurFrame;
				return diff < 0 ? 0 : diff;
			}
		}

		/// <summary>
		/// Sets the last frame from server.
		/// </summary>
		/// <param name="lastFrame">Last frame.</param>
		public static  void SetLastRecvFrame(int lastFrame) {
			LastRecvFrame = lastFrame;
		}

		/// <summary>
		/// Sets the cur client frame.
		/// </summary>
		/// <param name="frame">Frame.</param>
		public static void SetFrame(int frame) {
			// Seq goes back to 1 only when the frame actually changes. Setting the same frame
			// again keeps the submit count.
			if (frame != CurFrame){
				// new frame set seq as one..
				Seq = 1; 
			} 
			CurFrame = frame;
		}

		/// <summary>
		/// Sets the server frame.
		/// </summary>
		/// <param name="frame">Frame.</param>
		public static void SetServerFrame(int frame) {
			ServerFrame = frame;
		}

		/// <summary>
		/// Resets all frame counters.
		/// </summary>
		public static void Reset() {
			CurFrame = 0;
			ServerFrame = 0;
			LastRecvFrame = 0;
			// Seq restarts at 1, not 0, because 1 marks the first submit in a frame.
			Seq = 1;
			Dirty = false;
		}
	}
}
