/*
 * Maps a quest target, or a single resource, to a hint object that guides the player toward it.
 * create(QuestTargetModel) switches on the target action, with several actions sharing one hint
 * type and the rare-related actions split further by rare type. Actions with no mapping throw
 * QuestHintsFactoryException. create(IResource) chooses by the resource's runtime type and returns
 * null when no branch applies. The fishing helpers and the rare branch resolve ModelsDirectory or
 * PondController from the IoC container, so these must be registered first.
 */
using System;
using IoC;
using Models;

namespace Controllers {
	/// <summary>
	/// Carries the QuestTargetAction that had no mapping; ToString includes it.
	/// </summary>
	public class QuestHintsFactoryException : Exception {
		public QuestTargetAction action;

		public QuestHintsFactoryException(QuestTargetAction action) {
			this.action = action;
		}

		public override string ToString() {
			return string.Format("[QuestHintsFactoryException {0}]", action.ToString());
		}
	}

	public class QuestHintsFactory {
		public QuestHintsFactory() {
		}

		public static IQuestsHint create(QuestTargetModel questTarget) {
			switch (questTarget.Action) {
				case QuestTargetAction.FreeGold: {
					return new QuestHintBuyFreeGold(questTarget);
				}

				case QuestTargetAction.FinishBuilding: {
					// A FinishBuilding target of kind "bl_pond" gets a pond-clearing hint; every
					// other kind gets the general finish-building hint.
					if (questTarget.Kind == "bl_pond") {
						return new QuestHintClearPond(questTarget);
					}

					return new QuestHintFinishBuilding(questTarget);
				}

				case QuestTargetAction.BuySeedbed: {
					return new QuestHintBuySeedbed(questTarget);
				}

				case QuestTargetAction.BuyAnimal: {
					return new QuestHintBuyAnimal(questTarget);
				}

				case QuestTargetAction.PlantPlant: {
					return new QuestHintPlantPlant(questTarget);
				}

				case QuestTargetAction.HarvestPlant:
				case QuestTargetAction.SendFruits: {
					return new QuestHintHarvestPlant(questTarget);
				}

				case QuestTargetAction.FeedAnimal: {
					return new QuestHintFeedAnimal(questTarget);
				}
					
				case QuestTargetAction.MakeRare: {
					return new QuestHintMakeRare(questTarget);
				}

				case QuestTargetAction.KickWood:
				case QuestTargetAction.DropWood: {
                    return new QuestHintDropWood(questTarget);
				}

				case QuestTargetAction.KickStone:
				case QuestTargetAction.DropStone: {
                    return new QuestHintDropStone(questTarget);
				}

				case QuestTargetAction.KickThorn:
				case QuestTargetAction.DropThorn: {
                    return new QuestHintDropThorn(questTarget);
				}

				case QuestTargetAction.SellFruit: 
				case QuestTargetAction.SellRare: {
					return new QuestHintSell(questTarget);
				}

				case QuestTargetAction.GetRare:
				case QuestTargetAction.HaveRare:
				case QuestTargetAction.SendRare: {
                    // A Rare is created from the target kind, with 0 as its second argument, only
                    // to read its Type.
                    Rare rare = Rare.create(questTarget.Kind, 0);
                    switch (rare.Type) {
                        case RareType.Stone: {
                            return new QuestHintHaveStone(questTarget);
                        }

                        case RareType.Wood: {
                            return new QuestHintHaveWood(questTarget);
                        }

                        case RareType.Milk: {
                            return new QuestHintHaveMilk(questTarget);
                        }
                        
                        case RareType.Craft: {
                            return new QuestHintMakeRare(questTarget);
                        }

                        case RareType.Collection: {
                            return new QuestHintHaveCollection(questTarget);
                        }

						// RareType.Another maps to an impracticable hint. Types without a case
						// here, such as Fish, throw.
						case RareType.Another: {
							return new QuestHintImpracticable(questTarget);
						}

                        default: {
                            throw new QuestHintsFactoryException(questTarget.Action);
                        }
                    }
                }

				case QuestTargetAction.GetCollectionElements: {
					return new QuestHintGetCollectionElements(questTarget);
				}

				case QuestTargetAction.GetDust:
				case QuestTargetAction.HaveDust:
				case QuestTargetAction.SendDust: {
                    return new QuestHintGetDust(questTarget);
                }

                case QuestTargetAction.GetCoins:
                case QuestTargetAction.HaveCoins:
                case QuestTargetAction.SendCoins: {
                    return new QuestHintGetCoins(questTarget);
                }

                case QuestTargetAction.UpgradeWarehouse: {
				    return new QuestHintUpgradeWarehouse(questTarget);
				}

				case QuestTargetAction.CraftFishingFinish: {
					return craftFishingFinishHint(questTarget);
				}

				case QuestTargetAction.CraftFishing: {
					return craftFishingHint(questTarget);
				}

				// These actions are known but have no guiding hint, so an impracticable hint is
				// returned instead of throwing.
				case QuestTargetAction.RecieveCollectionReward:
				case QuestTargetAction.FrCraftFishingFinish: {
					return new QuestHintImpracticable(questTarget);
				}

				default: {
					throw new QuestHintsFactoryException(questTarget.Action);
				}
			}
		}

		private static IQuestsHint craftFishingFinishHint(QuestTargetModel questTargetModel) {
			ModelsDirectory modelsDirectory = IoCContainer.Resolve<ModelsDirectory>();
			// Every "cr_" in the target kind is replaced with "ra_", so "cr_x" becomes "ra_x". The
			// craft that makes this product supplies the pond building kind, and the product kind
			// is passed on as the fish kind.
			string productKind = questTargetModel.Kind.Replace("cr_", "ra_");
			CraftGeneralModel craftModel = modelsDirectory.findCraftByProduct(productKind);
			return new QuestHintPond(craftModel.BuildingKind, productKind);
		}

		private static IQuestsHint craftFishingHint(QuestTargetModel questTargetModel) {
			// The fish kind stays null, and the pond kind comes from the PondController registered
			// in the IoC container.
			string fishKind = null;
			PondController pondController = IoCContainer.Resolve<PondController>();
			return new QuestHintPond(pondController.Model.Kind, fishKind);
		}

		/// <summary>
		/// This overload never throws on unmatched input. It returns null for resources that are
		/// not Coins, Fruit or Rare, for rare types without a case, and for milk or fish with no
		/// matching animal or craft model.
		/// </summary>
		public static IQuestsHint create(IResource resource) {
            if (resource is Coins) {
                return new QuestHintGetCoins(resource.Kind);
            }

            if (resource is Fruit) {
                return new QuestHintHarvestPlant(resource.Kind);
            }

			if (resource is Rare) {
                ModelsDirectory modelsDirectory = IoCContainer.Resolve<ModelsDirectory>();
				switch ((resource as Rare).Type) {
					case RareType.Stone: {
                        return new QuestHintDropStone(resource.Kind);
					}

					case RareType.Wood: {
                        return new QuestHintDropWood(resource.Kind);
					}

					case RareType.Milk: {
                        // Milk is traced back to the animal whose reward it is, and the hint is to
                        // feed that animal.
                        AnimalGeneralModel animalModel = modelsDirectory.findAnimalByReward(resource.Kind);
                        if (animalModel != null) {
                            return new QuestHintFeedAnimal(animalModel.Kind);
                        }
						break;
					}

					case RareType.Craft: {
						return new QuestHintMakeRare(resource.Kind);
					}

					case RareType.Fish: {
						CraftGeneralModel craftModel = modelsDirectory.findCraftByProduct(resource.Kind);
						if (craftModel != null) {
							return new QuestHintPond(craftModel.BuildingKind, resource.Kind);
						}
						break;
					}
				}
			}

			return null;
		}
	}//factory
}
