/*
 * Carries an item id, a title id, a list of proto items and a display mode, with instances taken
 * by Get and returned by Release through one shared static pool.
 */
namespace DRALEBEX {
  using System.Collections.Generic;


  public class GetRuneParam {
    public static XPool<GetRuneParam> sPool = new XPool<GetRuneParam>();

    public int ItemId;

    public int titleId;

    public List<proto.PbItem> items;

    public ShowMode mode = ShowMode.Runes;

    public enum ShowMode {
      Runes = 1,

      OpenChest = 2,
    }

    public GetRuneParam() { }

    public static GetRuneParam Get() {
      return sPool.Get();
    }

    public void Release() {
      sPool.Put(this);
    }
  }
}
