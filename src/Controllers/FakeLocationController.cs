/*
 * Initializes the location with a new LocationModel created only from its Index.
 */
using UnityEngine;
using IoC;
using Models;
using System;
using ExternalUtils;

namespace Controllers
{
	public class FakeLocationController : LocationController
	{
		protected override LocationModel getModelForInit(){
			LocationModel model = LocationModel.create(Index);
			return model;
		}
	}
}
