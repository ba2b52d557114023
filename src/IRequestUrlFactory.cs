/*
 * Gives the Uri for a request, passed to IRequestFactory.createRequest.
 */
using System;

public interface IRequestUrlFactory {
	Uri createUrl();
}
