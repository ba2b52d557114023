/*
 * A building controller subtype that adds nothing to BuildingController.
 */
using Controllers;
using Lazy;
using Models;
using Events;


public class PlaneController : BuildingController
{
}
