using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
   [DebuggerStepThrough]
   public static class EnumExtensions
   {
      //Extension methods must be defined in a non-generic static class
      public static string GetDescription<TEnum>(this TEnum enumValue)
         where TEnum : struct //Enum type constraints are just ugly, so use struct which is as close as we get
      {
         // Reads the Description from a DisplayAttribute on the enum member, falling back to the
         // member name.
         Type enumType = typeof(TEnum);

         //get the enum type and confirm it's really an enum
         if (!enumType.IsEnum)
            throw new ArgumentException("Not an enum", nameof(TEnum));

         //gets the Description attribute if there is one
         DisplayAttribute[] attrs = (DisplayAttribute[])
         enumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false);

         // An attribute without a Description falls back to the member name as well.
         if (attrs.Length > 0 && attrs[0].Description != null)
         {
            return attrs[0].Description;
         }

         //couldn't find a description, quit with what we've got
         return enumValue.ToString();
      }

      /// <summary>
      /// Same lookup as GetDescription, but for the DisplayAttribute Name.
      /// </summary>
      public static string GetName<TEnum>(this TEnum enumValue)
         where TEnum : struct //Enum type constraints are just ugly, so use struct which is as close as we get
      {
         Type enumType = typeof(TEnum);

         //get the enum type and confirm it's really an enum
         if (!enumType.IsEnum)
            throw new ArgumentException("Not an enum", nameof(TEnum));

         //gets the Display.Name attribute if there is one
         DisplayAttribute[] attrs = (DisplayAttribute[])
         enumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false);

         if (attrs.Length > 0 && attrs[0].Name != null)
         {
            return attrs[0].Name;
         }

         //couldn't find Display.Name, quit with what we've got
         return enumValue.ToString();
      }

      /// <summary>
      /// Same lookup as GetDescription, but for the DisplayAttribute Prompt.
      /// </summary>
      public static string GetPrompt<TEnum>(this TEnum enumValue)
         where TEnum : struct //Enum type constraints are just ugly, so use struct which is as close as we get
      {
         Type enumType = typeof(TEnum);

         //get the enum type and confirm it's really an enum
         if (!enumType.IsEnum)
            throw new ArgumentException("Not an enum", nameof(TEnum));

         //gets the Display.Prompt attribute if there is one
         DisplayAttribute[] attrs = (DisplayAttribute[])
         enumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false);

         if (attrs.Length > 0 && attrs[0].Prompt != null)
         {
            return attrs[0].Prompt;
         }

         //couldn't find Display.Prompt, quit with what we've got
         return enumValue.ToString();
      }
   }
}
