using Controllers;
using Lazy;
using Models;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// One recipe in the craft dialog: its product icon, the amount in the warehouse and its lock;
	/// a click on it is passed to Clicked.
	/// </summary>
	public class CraftRecipeUIController : MonoBehaviour
	{
		private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
		protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }

		public Image Icon;
		public Text Amount;
		public Image OrdersIcon;
		public GameObject LockIcon;
		public GameObject Selection;

		public event ClickAction Clicked;

		private CraftGeneralModel craft;
		private bool locked;

		public CraftGeneralModel Craft
		{
			get { return craft; }
			set
			{
				craft = value;
				spritesLoader.LoadSpriteToImageAsync(value.Product[0].Kind, Icon, true);
			}
		}

		public bool Locked
		{
			get { return locked; }
			set
			{
				locked = value;
				LockIcon.SetActive(value);
			}
		}

		public bool Available { get; set; }

		public bool Active
		{
			set { Selection.SetActive(value); }
		}

		/// <summary>
		/// The level that unlocks the recipe, empty when no level condition holds it.
		/// </summary>
		public string getCondition()
		{
			LevelConditionModel levelCondition = craft.Conditions.Find(delegate(ICondition testedCondition) { return testedCondition is LevelConditionModel; }) as LevelConditionModel;
			return levelCondition == null ? string.Empty : levelCondition.Level.ToString();
		}

		public void click()
		{
			if (Clicked != null)
			{
				Clicked(this);
			}
		}
	}
}
