/*
 * Exception that carries a resource collection; the single-resource constructor stores a
 * one-element collection holding a clone of the given resource.
 */
using System;
using UnityEngine;
using Models;
using proto.model;

namespace Controllers {
	public class UserControllerResourceException : Exception {
		public UserControllerResourceException(IResources resources) : base() {
			Resources = resources;
		}
		public UserControllerResourceException(IResource resource) : base() {
			Resources = ResourcesFactory.ResourcesOfMultipleResource(resource);
		}

		public IResources Resources {
			get;
			private set;
		}
	}
}
