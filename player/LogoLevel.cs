/*
 * Builds the first level from inactive roots: the camera, the run-long services, the music, the
 * logo whose five tools start ten units below their places, and the comics with one slide. The
 * slide's sprite groups, tools and skip button are created hidden or inactive and handed to the
 * slide script. The skip button and the comics controller both get that same slide. Parts.Activate
 * wakes the roots in creation order only after all fields are wired.
 */
using System.Collections.Generic;
using Assets.Scripts.Com;
using Assets.Scripts.Com.LocalNotifications;
using Assets.Scripts.Com.Logo;
using Assets.Scripts.Com.Services.Notifications;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The first level: the tools fly in, the comic slide plays, then the room menu opens. It also
    /// holds the services that stay for the whole run (localization, notifications, statistics).
    /// </summary>
    public static class LogoLevel
    {
        /// <summary>
        /// Used for both the logo's tool places and the slide's tools, so the two sets always have
        /// the same count.
        /// </summary>
        private const int InstrumentCount = 5;

        public static void Build()
        {
            Parts.MainCamera(Parts.Root("Main Camera"));

            Parts.Root("LocalizationController").AddComponent<LocalizationController>();
            // Passes 9 and 20 as the hour bounds of the notification manager.
            Parts.Root("LocalNotificationManager").AddComponent<LocalNotificationManager>()
                .Set("_minHourTime", 9)
                .Set("_maxHourTime", 20);
            Parts.Root("LocalNotificationsController").AddComponent<LocalNotificationsController>();
            var statistic = Parts.Root("StatisticService");
            // The analytics component is added to the same object and handed to the statistic
            // service.
            statistic.AddComponent<StatisticService>()
                .Set("componentAnalitycs", statistic.AddComponent<GoogleAnalyticsV3>());

            Parts.Sounds("Fon_Music");

            // The tools start below their places and fly to them (LogoInit moves them to local zero).
            var logo = Parts.Root("Logo");
            var instruments = new List<Transform>();
            for (int i = 1; i <= InstrumentCount; i++)
            {
                // Places sit 2 apart, from x = -2 (i = 1) to x = 6 (i = 5); each tool is made 10
                // below its place.
                var place = Wire.Child(logo.transform, "InstrumentPlace" + i, new Vector3(-4 + 2 * i, 0, 0));
                var instrument = Wire.Child(place.transform, "Instrument" + i, new Vector3(0, -10, 0));
                instrument.AddComponent<tk2dSprite>();
                instruments.Add(instrument.transform);
            }
            // The script gets its own copy of the list.
            logo.AddComponent<LogoInit>().Set("_instruments", new List<Transform>(instruments));

            var comics = Parts.Root("Comics");
            var slide = Parts.Child(comics.transform, "Slide1").AddComponent<ComicsSlide1>();
            // The skip button is wired to the slide object itself, the same one the controller
            // gets in its slide list.
            var skip = Parts.Button<ComicsSkipButton>(comics.transform, "Skip", new Vector3(8, -6, 0))
                .Set("_comicsController", slide);
            var maskCircle = Parts.Sprite(comics.transform, "MaskCircle").gameObject;
            comics.AddComponent<ComicsController>()
                .Set("_shadow", Parts.Sprite(comics.transform, "Shadow"))
                .Set("_maskCircle", maskCircle)
                .Set("_slides", new List<BaseComicsSlide> { slide });

            // The slide's pictures fade in and its tools appear as it plays; the skip button shows
            // once it has started.
            skip.gameObject.SetActive(false);
            var t = slide.transform;
            var slideInstruments = new List<GameObject>();
            for (int i = 1; i <= InstrumentCount; i++)
            {
                var instrument = Parts.Sprite(t, "SlideInstrument" + i).gameObject;
                instrument.SetActive(false);
                slideInstruments.Add(instrument);
            }
            slide.Set("_dimy", Hidden(Parts.Sprites(t, "Dimy", 2)))
                .Set("_skipButton", skip.gameObject)
                .Set("_maskCircleWp1", Wire.Child(t, "MaskCircleWp1", new Vector3(-3, 1, 0)).transform)
                .Set("_maskCircleWp2", Wire.Child(t, "MaskCircleWp2", new Vector3(0, 0, 0)).transform)
                .Set("_maskCircleWp3", Wire.Child(t, "MaskCircleWp3", new Vector3(3, -1, 0)).transform)
                .Set("_spritesSlide1", Hidden(Parts.Sprites(t, "Slide1Sprite", 2)))
                .Set("_spritesSlide2", Hidden(Parts.Sprites(t, "Slide2Sprite", 2)))
                .Set("_drytsTyts", Hidden(Parts.Sprites(t, "DrytsTyts", 2)))
                .Set("_mechMen1", Parts.Child(t, "Mechman1").AddComponent<Animator>())
                .Set("_mechMen2", Parts.Child(t, "Mechman2").AddComponent<Animator>())
                .Set("_instruments", slideInstruments);

            Parts.Activate();
        }

        /// <summary>
        /// Sets each sprite to white at alpha 0 and returns the same list, so it can wrap
        /// Parts.Sprites inside a Set call.
        /// </summary>
        private static List<tk2dSprite> Hidden(List<tk2dSprite> sprites)
        {
            sprites.ForEach(a => a.color = new Color(1, 1, 1, 0));
            return sprites;
        }
    }
}
