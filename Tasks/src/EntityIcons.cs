/*
 * Maps an ORM entity to the pack URI of an icon in the application's Resources folder, and loads
 * such an icon as a WPF BitmapImage or a System.Drawing.Image. GetImageFilepath tests the entity
 * against a fixed sequence of type checks and returns on the first match. GetBitmapImage(entity)
 * wraps that path in a Uri. The string overloads build the same URI from a bare file name. An
 * entity that matches no check ends in NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using RnBCommon;

namespace Tasks
{
    public class EntityIcons
    {
        /// <summary>
        /// The checks run top to bottom and the first match returns. A KostenPeriodeEntity without
        /// a FaseId is replaced by its KostenPost and then goes through the later checks, so it
        /// gets the icon of that cost post.
        /// </summary>
        public static string GetImageFilepath(SD.LLBLGen.Pro.ORMSupportClasses.EntityBase entity)
        {
            // Prefix of every returned path. The same literal is repeated in
            // GetBitmapImage(string) and GetImage, so a change here must be made there too.
            string locatie = "pack://application:,,,/Resources/";

            if (entity is ORMRAMING.EntityClasses.KostenPeriodeEntity)
            {
                if (((ORMRAMING.EntityClasses.KostenPeriodeEntity)entity).FaseId.HasValue)
                {
                    return locatie + "TypeKostenpostFase.png";
                }
                // If KostenPost is null, no later `is` check matches and the method ends in the
                // NotSupportedException below.
                entity = ((ORMRAMING.EntityClasses.KostenPeriodeEntity)entity).KostenPost;
            }
            if (entity is ORMRAMING.EntityClasses.FaseEntity)
            {
                return locatie + "TypeSettingFasering.png";
            }
            if (entity is ORMRAMING.EntityClasses.KostenGroepEntity)
            {
                if (((ORMRAMING.EntityClasses.KostenGroepEntity)entity).IsProject)
                {
                    return locatie + "TypeKostengroepRaming.png";
                }
                else
                {
                    return locatie + "TypeKostengroep.png";
                }
            }
            if (entity is ORMRAMING.EntityClasses.KostenPostEntity)
            {
                // A KostenpostType value outside the three cases leaves the switch without
                // returning and falls through to the remaining type checks below.
                switch ((RnBCommon.enmKostenpostType)((ORMRAMING.EntityClasses.KostenPostEntity)entity).KostenpostType)
                {
                    case enmKostenpostType.aggregatiePost: return locatie + "TypeKostenpostAggr.png";
                    case enmKostenpostType.ncwPost: return locatie + "TypeKostenpostNCW.png";
                    case enmKostenpostType.standaardPost:
                        if (((ORMRAMING.EntityClasses.KostenPostEntity)entity).IsGefaseerd)
                        {
                            return locatie + "TypeKostenpostGefaseerd.png";
                        }
                        else
                        {
                            return locatie + "TypeKostenpost.png";
                        }
                }
            }
            if (entity is ORMRAMING.EntityClasses.SettingAlgemeenEntity)
            {
                return locatie + "TypeSettingAlgemeen.png";
            }
            if (entity is ORMRAMING.EntityClasses.SettingFinancieelEntity)
            {
                return locatie + "TypeSettingFinancieel.png";
            }
            // Shares its icon file with FaseEntity above.
            if (entity is ORMRAMING.EntityClasses.SettingFaseringEntity)
            {
                return locatie + "TypeSettingFasering.png";
            }

            // A project group gets a locked or an editable basket icon depending on IsVergrendeld.
            // A non-project group gets a list icon.
            if (entity is ORMKENTALLEN.EntityClasses.KentalGroepEntity)
            {
                var kogr = (ORMKENTALLEN.EntityClasses.KentalGroepEntity)entity;
                if (kogr.IsProject)
                {
                    if (kogr.IsVergrendeld)
                    {
                        return locatie + "basket_delete.png";
                    }
                    else
                    {
                        return locatie + "basket_edit.png";
                    }
                }
                else
                {
                    return locatie + "text_list_bullets.png";
                }
            }

            if (entity is ORMKENTALLEN.EntityClasses.KentalEntity)
            {
                var keta = (ORMKENTALLEN.EntityClasses.KentalEntity)entity;
                // The lock state is read from the object returned by GetProject(), not from the
                // kental itself.
                if(keta.GetProject().IsVergrendeld)
                {
                    return locatie + "bullet_red.png";
                }
                else
                {
                    return locatie + "bullet_blue.png";
                }
            }
            // Reached for any other entity type and for a null entity, since `is` is false for
            // null.
            throw new NotSupportedException();
        }


        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImage(SD.LLBLGen.Pro.ORMSupportClasses.EntityBase entity)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(GetImageFilepath(entity)));
        }
            
        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImage(string fileNaam)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri( "pack://application:,,,/Resources/"+fileNaam));
        }
        public static System.Drawing.Image GetImage(string fileNaam) 
        {
            Uri uri = new Uri("pack://application:,,,/Resources/" + fileNaam);
            // Reads the resource through WPF's resource lookup, so a System.Drawing image comes
            // from the same Resources files as the BitmapImage overloads.
            System.Windows.Resources.StreamResourceInfo sri = Application.GetResourceStream(uri);

            // The stream is not closed here; System.Drawing requires the source stream to stay
            // open for the image's lifetime.
            return System.Drawing.Image.FromStream(sri.Stream);
        }   
    }
}
