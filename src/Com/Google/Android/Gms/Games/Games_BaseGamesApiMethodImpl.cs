/*
 * Wraps a Java Games$BaseGamesApiMethodImpl object, either by taking an existing native pointer or
 * by creating a new instance from the class path and a GoogleApiClient.
 */
using System;

namespace Com.Google.Android.Gms.Games {
    // Namespace: com.google.android.gms.games
    // Signature: com.google.android.gms.games.Games$BaseGamesApiMethodImpl
    public class Games_BaseGamesApiMethodImpl<R> : global::Google.Developers.JavaObjWrapper where R : Com.Google.Android.Gms.Common.Api.Result {
        private const string CLASS_NAME = "com/google/android/gms/games/Games$BaseGamesApiMethodImpl";

        // Constructors 
        public Games_BaseGamesApiMethodImpl(IntPtr ptr) : base(ptr) {}
        public Games_BaseGamesApiMethodImpl(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1) {
            // The client is the only constructor argument, passed as a one-element array.
            CreateInstance(CLASS_NAME, new object[]{arg_GoogleApiClient_1});
        }
    }
}
