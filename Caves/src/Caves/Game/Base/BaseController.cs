/*
 * Gives controllers a typed view that subclasses assign to _view.
 */
namespace Caves.Game.Base
{
	public abstract class BaseController<TView> : IBaseController where TView : IBaseView
	{
		protected TView _view;

		public TView View
		{
			get
			{
				return _view;
			}
		}
	}
}
