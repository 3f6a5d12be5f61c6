// Stand-in for Unity Ads (UnityEngine.Advertisements). There is no ad network here: no ad is
// ready and none pays, unless a test's own call queues an ad result with EncolarResultado.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static readonly Queue<ShowResult> resultados = new Queue<ShowResult>();

		/// <summary>For tests only: the next ad shown ends with this result.</summary>
		public static void EncolarResultado(ShowResult resultado) { resultados.Enqueue(resultado); }

		public static bool IsReady(string lugar) { return resultados.Count > 0; }

		public static void Show(string lugar, ShowOptions opciones)
		{
			if (resultados.Count > 0) opciones.resultCallback?.Invoke(resultados.Dequeue());
		}
	}
}
