namespace DRALEBEX
{
    //Ui 控制类型
    public class UI_CTRL_TYPE
    {
        // 按下
        public const string POINT_DOWN = "point_down";
        
        // 抬起
        public const string POINT_UP = "point_up";

        // 拖拽
        public const string DRAG = "drag";
    }
}
