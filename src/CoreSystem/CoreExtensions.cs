/*
 * Adds an IsNull extension method to every object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using System;

namespace CoreSystem {
	// 拡張メソッド
	public static class CoreExtensions
	{
        /// <summary>
        /// オブジェクトがNULLかどうか.
        /// </summary>
        /// <param name="obj">オブジェクト</param>
        /// <returns>true:NULL</returns>
        public static bool IsNull(this System.Object obj) {
            // Compares as System.Object, so a destroyed Unity object still reports false.
            return obj == null;
        }
	}
}
