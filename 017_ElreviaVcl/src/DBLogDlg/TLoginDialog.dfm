object LoginDialog: TLoginDialog
  ActiveControl = Password
  OnShow = FormShow
  object OKButton: TButton
    Default = True
    ModalResult = 1
  end
  object CancelButton: TButton
    Cancel = True
    ModalResult = 2
  end
  object Panel: TPanel
    object Label3: TLabel
    end
    object DatabaseName: TLabel
    end
    object Bevel: TBevel
    end
    object UserName: TEdit
    end
    object Password: TEdit
      PasswordChar = '*'
    end
  end
end
