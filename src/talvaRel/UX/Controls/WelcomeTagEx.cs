/*
 * Plain holder for the Type, Filename and SType strings, each starting empty, that welcome icons
 * carry as their Tag.
 */
using System;
using System.Windows.Forms;

using talvaRel;
using talvaRel.Model;

namespace talvaRel.UX.Controls
{
  public class WelcomeTagEx
  {
   
    public string Type=String.Empty;
    public string Filename=String.Empty;
    public string SType=String.Empty;

    public WelcomeTagEx() {} // ctor

  } // class
} // namespace
