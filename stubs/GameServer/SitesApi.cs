// Stand-in for the game's servers: the signed paths of the game's JSON API (s2.studio.example), the web API
// (api.studio.example) and the subscription host (subscribe.s6.studio.example).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Sites
	{
		private Response SignedApi(Request request, Role role, string path)
		{
			switch (path)
			{
				default:
					return Error(404, "未知的请求: " + path);
			}
		}

		private Response WebApi(Request request)
		{
			return Error(404, "未知的请求: " + request.Path);
		}

		private Response Subscribe(Request request)
		{
			return Error(404, "未知的请求: " + request.Path);
		}
	}
}
