namespace DG.Tweening { }
