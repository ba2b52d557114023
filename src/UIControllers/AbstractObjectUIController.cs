using Controllers;

namespace UIControllers
{
	/// <summary>
	/// Base for the panels and icons that an object pushes on its UI stack. The prototype lies
	/// inactive in the scene; each push shows a clone of it for the object.
	/// </summary>
	public abstract class AbstractObjectUIController : DependentBehaviour, IAbstractObjectUIController
	{
		protected IWithUIStack controller;

		public virtual void show(IWithUIStack objectController)
		{
			controller = objectController;
			gameObject.SetActive(true);
		}

		public virtual void hide()
		{
			hide(true);
		}

		public virtual void hide(bool destroy)
		{
			gameObject.SetActive(false);
			if (destroy)
			{
				Destroy(gameObject);
			}
		}

		public virtual IAbstractObjectUIController Clone
		{
			get
			{
				var clone = Instantiate(this);
				clone.transform.SetParent(transform.parent, false);
				return clone;
			}
		}
	}
}
