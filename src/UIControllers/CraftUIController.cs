/*
 * Builds and drives the crafting dialog for one crafter. display lists each craft whose building
 * kind matches the crafter's kind as a recipe button, pads the row with stubs and selects a
 * recipe, which fills the product, time, condition and ingredient panels. The selected button is
 * kept in selectedCraft and its product kind in RecipeForSelectAfterDisplay, so a later display
 * reselects it; hide clears only selectedCraft. start hands the selected craft to the stored
 * crafter and then pushes the object focus gesture context on it. Arrow states and row alignment
 * are computed one frame later through coroutines, after the new children have been laid out.
 */
using Controllers;
using IoC;
using Lazy;
using Models;
using UIComponents;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace UIControllers
{
	
	public class CraftUIController : DialogUIController
	{
		[Dependency]
		public UserController UserController
		{
			private get;
			set;
		}
		private CrafterController crafterController;
		private CraftRecipeUIController selectedCraft;
		public CraftRecipeUIController RecipePrototype;
		public RectTransform RecipeStubPrototype;
		public ProducerRawRendererUIController IngredientPrototype;
		public RectTransform Recipes;
		public Text ProductLabel;
		public Image Product;
		public Text Time;
		public RoundGroup Ingredients;
		public float[] RoundGroupRadiuses;
		public Text CrafterKindLabel;
		public ScrollRect ScrollRect;
		public float ScrollVelocityOnBtn;
		public Button LeftArrowButton;
		public Button RightArrowButton;
		public Button StartButton;
		public GameObject ConditionArea;
		public Text ConditionValue;
		public GameObject IngredientsContainer;
		public Text NotAvailableLabel;

		private LazyDependency<HintsBank> _hintsBank = new LazyDependency<HintsBank>();
		private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
		private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
		private LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();
		private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
		private LazyDependency<ObjectFocusGesturesContext> _objectFocusGesturesContext = new LazyDependency<ObjectFocusGesturesContext>();

		protected HintsBank hintsBank { get { return _hintsBank.Force; } }
		protected ModelsDirectory modelsDirectory { get { return _modelsDirectory.Force; } }
		protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }
		protected LocalizationController localizationController { get { return _localizationController.Force; } }
		protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }
		protected ObjectFocusGesturesContext objectFocusGesturesContext { get  { return _objectFocusGesturesContext.Force; } }
		
		//Public things
		public string RecipeForSelectAfterDisplay { get; set; }

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance<CraftUIController>(this);
		}
		
		public override void display()
		{
			// The parameterless overload always throws; callers must pass the crafter through
			// display(CrafterController).
			throw new CraftUIControllerException("Use show(BuildingController buildingController) instead");
		}
		
		public void display(CrafterController crafterController)
		{
			base.display();
			
			// Kept for start, which starts production on this crafter.
			this.crafterController = crafterController;
			
			Recipes.removeAllChilds();
			
			// i counts the recipes shown and decides how many stubs are added after the loop.
			int i = 0;
			CraftRecipeUIController firstItem = null;
			foreach (CraftGeneralModel craft in modelsDirectory.Crafts)
			{
				if (craft.BuildingKind == crafterController.Model.Kind)
				{
					i++;
					CraftGeneralModel model = craft;
					// Only the first product of a craft is used for the amount, the orders icon,
					// the selection match and the product panel.
					IResource firstProduct = model.Product[0];
					CraftRecipeUIController instance = Instantiate(RecipePrototype);
					instance.Craft = model;
					instance.transform.SetParent(Recipes, false);
					instance.Clicked += recipeClickedHandler;
					
					// Locked means the craft's conditions are unmet. Either Locked or not
					// Available hides the warehouse amount below.
					instance.Locked = !model.Conditions.Met;
					instance.Available = model.IsAvailable;

					instance.Amount.text = UserController.Model.getWarehouseResourceAmount(firstProduct.Kind);
					instance.OrdersIcon.gameObject.SetActive(UserController.Model.haveOrdersForResource(firstProduct.Kind));
					if (instance.Locked || !instance.Available)
					{
						instance.Amount.gameObject.SetActive(false);
					}

					if (firstItem == null)
					{
						firstItem = instance;
					}

					// A match with the remembered product kind selects that recipe inside the
					// loop, so selectedCraft is set and the first-item fallback below is skipped.
					if (instance.Craft.Product[0].Kind == RecipeForSelectAfterDisplay)
					{
						recipeClickedHandler(instance);
					}
				}
			}
			
			// With no remembered match, the first listed recipe is selected. hide resets
			// selectedCraft to null, so this check sees only selections made in this display.
			if (selectedCraft == null)
			{
				recipeClickedHandler(firstItem);
			}

			// Stubs fill the row up to four slots: 1 recipe gives 3 stubs, while 4 or more give
			// none because 4 - i is then zero or negative.
			for (int j = 0; j < 4 - i; j++)
			{
				RectTransform stub = Instantiate(RecipeStubPrototype);
				stub.transform.SetParent(Recipes, false);
			}
			
			CrafterKindLabel.text = crafterController.Model.Kind;
			
			// Arrows start as if at the left end, normalized position 0, and are recomputed
			// whenever the scroll value changes.
			refreshArrows(0);
			alignItemsToSelectedItem();
		}

		public override void hide()
		{
			base.hide();
			// Clearing the selection lets the next display pick by RecipeForSelectAfterDisplay or
			// fall back to the first item.
			selectedCraft = null;
		}

		private void recipeClickedHandler(CraftRecipeUIController clicked)
		{
			// Only one recipe button is active at a time: the previous one is switched off before
			// the clicked one is switched on.
			if (selectedCraft != null)
			{
				selectedCraft.Active = false;
			}
			
			selectedCraft = clicked;
			selectedCraft.Active = true;
			
			Ingredients.removeAllChilds();
			
			Product.color = Color.white;
			spritesLoader.LoadSpriteToImageAsync(selectedCraft.Craft.Product[0].Kind, Product, true);

			Time.text = selectedCraft.Craft.Time.toDateString();
			ProductLabel.text = selectedCraft.Craft.Product[0].Kind;
			
			// One radius per ingredient count, indexed from zero: a craft with 3 ingredients uses
			// RoundGroupRadiuses[2]. The array needs as many entries as the largest ingredient
			// count, and a craft needs at least one ingredient.
			Ingredients.RadiusValue = RoundGroupRadiuses[selectedCraft.Craft.Ingredients.Count - 1];
			
			foreach (IResource needed in selectedCraft.Craft.Ingredients)
			{
				ProducerRawRendererUIController renderer = Instantiate(IngredientPrototype);
				renderer.Needed = needed;
				renderer.transform.SetParent(Ingredients.transform, false);
			}
			
			// Start shows only for an unlocked, available recipe and the condition area only for a
			// locked but available one. An unavailable recipe shows the not available label
			// instead of its ingredients.
			StartButton.gameObject.SetActive(!clicked.Locked && clicked.Available);
			ConditionArea.SetActive(clicked.Locked && clicked.Available);
			ConditionValue.text = clicked.getCondition().ToString();
			IngredientsContainer.gameObject.SetActive(clicked.Available);
			NotAvailableLabel.gameObject.SetActive(!clicked.Available);
			
			// Remembered so the next display reselects this recipe.
			RecipeForSelectAfterDisplay = selectedCraft.Craft.Product[0].Kind;
		}
		
		public void start()
		{
			try
			{
				// If this throws UserControllerResourceException, the catch below absorbs it and
				// the focus context is neither pushed nor given the crafter.
				crafterController.startProduction(selectedCraft.Craft, new ProducerPreproductionUINotEnoughContext(crafterController));
				gesturesContextManager.pushContext(objectFocusGesturesContext);
				objectFocusGesturesContext.Focus = crafterController;
			}
			catch (UserControllerResourceException ex)
			{}
		}
		
		public void showHintProduct()
		{
			string kind = selectedCraft.Craft.Product[0].Kind;
			// The description text is the product kind plus a _desc suffix, and the hint is
			// anchored to the product image.
			hintsBank.CommonHintA.Description.text = kind + "_desc";
			hintsBank.CommonHintA.show(Product.rectTransform, kind);
		}
		
		public void onLeftScrollBtnClick()
		{
            // A position above 0.99 is first pulled back to 0.99, then the positive velocity
            // scrolls toward the left end.
            if (ScrollRect.horizontalNormalizedPosition > 0.99f)
            {
                ScrollRect.horizontalNormalizedPosition = 0.99f;
            }
			ScrollRect.velocity = new Vector2(ScrollVelocityOnBtn, 0);
		}
		
		public void onRightScrollBtnClick()
		{
            // Mirror of the left button: a position below 0.01 is raised to 0.01, then the
            // negative velocity scrolls toward the right end.
            if (ScrollRect.horizontalNormalizedPosition < 0.01f)
            {
                ScrollRect.horizontalNormalizedPosition = 0.01f;
            }
			ScrollRect.velocity = new Vector2(-ScrollVelocityOnBtn, 0);
		}
		
		public void OnScrollValueChanged(Vector2 val)
		{
			refreshArrows(val.x);
		}
		
		private System.Collections.IEnumerator lateRefreshArrows(float val)
		{
            // Waits one frame so the content and viewport widths match the current layout.
            yield return null;

            Button leftScrollBtn = LeftArrowButton;
            
            Rect contentRect = ScrollRect.content.rect;
            float contentWidth = contentRect.width;

            Rect viewportRect = (ScrollRect.transform as RectTransform).rect;

            // When all content fits the viewport, both arrows stay disabled whatever the position.
            bool lessContent = contentWidth <= viewportRect.width;

            RightArrowButton.interactable = !lessContent;
            leftScrollBtn.interactable = !lessContent;

            // Clamped to 0..1, because elastic scrolling can report values past either end. At 0
            // the left arrow is off, and at 1 the right arrow is off.
            val = Mathf.Clamp01(val);
            LeftArrowButton.interactable = LeftArrowButton.interactable && val > 0;
            RightArrowButton.interactable = RightArrowButton.interactable && val < 1;

		}
		
		private void refreshArrows(float val)
		{
			StartCoroutine(lateRefreshArrows(val));
		}
		
		private void alignItemsToSelectedItem()
		{
			StartCoroutine(lateAlignItemsToSelectedItem());
		}
		
		private System.Collections.IEnumerator lateAlignItemsToSelectedItem()
		{
			yield return null;
			
			HorizontalLayoutGroup hlg = Recipes.GetComponent<HorizontalLayoutGroup>();
			RectTransform sel = selectedCraft.transform as RectTransform;
			// Example: selected item at anchored x 350, width 200, left padding 20 gives x = -350
			// + 100 + 20 = -230.
			float x = - sel.anchoredPosition.x + sel.rect.size.x / 2 + hlg.padding.left;
			// maxW is the farthest the row can move left: content 1000 wide in a 600 viewport
			// gives 400, so x is clamped to no less than -400.
			float maxW = ScrollRect.content.rect.width - (ScrollRect.transform as RectTransform).rect.width;
			Recipes.anchoredPosition = new Vector2(Mathf.Max(x, -maxW), Recipes.anchoredPosition.y);

			// The left arrow is on once the row has moved from its start, and the right arrow is
			// on while the row has not reached the clamp limit.
			LeftArrowButton.interactable = Recipes.anchoredPosition.x != 0;
			RightArrowButton.interactable = Mathf.Abs(Recipes.anchoredPosition.x) < Mathf.Abs(maxW);
		}

	}
}
